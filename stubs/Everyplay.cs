// Stand-in for the Everyplay recording service, which is not on this machine: it keeps the metadata
// that would go with the next recorded video, where a caller can read it back.
using System.Collections.Generic;

public static class Everyplay
{
    public static readonly Dictionary<string, object> metadata = new Dictionary<string, object>();

    public static void SetMetadata(string key, object value) => metadata[key] = value;
}
