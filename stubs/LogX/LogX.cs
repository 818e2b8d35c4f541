// Stand-in for the LogX logging helper (global namespace): CreateLog builds a log line that
// names the calling object and the simulated time; the caller hands it on to Debug (print).
using UnityEngine;

public static class LogX
{
    public static string CreateLog(object context, string message)
    {
        string who = context is Object o && o != null ? $"{o.GetType().Name}({o.name})" : context?.GetType().Name ?? "-";
        return $"[{Time.time:0.00}s] {who}: {message}";
    }
}
