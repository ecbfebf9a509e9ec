// Stand-in for the Tapstream install tracking SDK: Create logs the tracked install.
using UnityEngine;

public class Tapstream
{
    public class Config
    {
    }

    public static void Create(string accountName, string developerSecret, Config config)
    {
        Debug.Log("[Tapstream] create(" + accountName + ") -> install tracked");
    }
}
