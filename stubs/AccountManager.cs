// Stand-in for the account and purchase service: the no-ads version is not bought.
public class AccountManager
{
    public static AccountManager Instance { get; } = new AccountManager();

    public bool IsNoAdsVersion { get; private set; }

    public bool IsUnderAge { get; private set; }
}
