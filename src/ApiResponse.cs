/*
 * Serializable success flag and message; IsSuccess simply reports the flag.
 */
using UnityEngine;

// Odpowiedź z API
[System.Serializable]
public class ApiResponse
{
    public bool success;
    public string msg;
    
    public bool IsSuccess()
    {
        return success;
    }
}
