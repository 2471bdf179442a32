/*
 * Holds static player state behind getters; Init only sets the initialized flag once, and nothing
 * here sets the authentication flag or identifier, which stay false and empty.
 */
using UnityEngine;

public static class GameCenterHandler
{
    private static bool initialized = false;
    
    private static bool playerAuthenticatedBool = false;
    
    private static string playerIdentifier = string.Empty;
    
    public static bool IsPlayerAuthenticated()
    {
        return playerAuthenticatedBool;
    }
    
    public static string GetPlayerIdentifier()
    {
        return playerIdentifier;
    }
    
    public static bool gameCenterIdSent = false;
    
    public static void Init()
    {
        if (!initialized)
        {
            initialized = true;
        }
    }
}
