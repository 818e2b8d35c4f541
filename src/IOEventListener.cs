/*
 * Extends the socket library's Error with a code and content payload, which ToString prints after
 * the message and leaves empty when data is null.
 */
using UnityEngine;
using BestHTTP.SocketIO3;

internal class CustomError : Error
{
    public ErrorData data;
    public override string ToString() => $"[CustomError {message}, {data?.code}, {data?.content}]";
}
class ErrorData
{
    public int code;
    public string content;
}
