// Stand-in for the emulator: the console's work RAM (0xFF0000-0xFFFFFF), a byte at a time, and its pause.
using UnityEngine;

namespace Phoenix
{
    public class PhoenixManager : MonoBehaviour
    {
        readonly byte[] workRam = new byte[0x10000];

        public bool isPaused;

        public int GetValueAtAddress(uint address, bool bigEndian) => GetByteAtAddress(address);

        public int GetByteAtAddress(uint address) => workRam[address & 0xFFFF];

        public void SetValueAtAddress(uint address, uint value) => SetByteAtAddress(address, value);

        public void SetByteAtAddress(uint address, uint value) => workRam[address & 0xFFFF] = (byte)value;
    }
}
