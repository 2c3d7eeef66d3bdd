// Stand-in for the DOTween library: its namespace, which MainMenuAnimator imports.
namespace DG.Tweening
{
}
