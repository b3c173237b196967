/// <summary>
/// Static cache for the machine GUID and composed key.
/// </summary>
public static class MachineIdentity
{
    public static string MachineGuid = string.Empty;
    public static string MachineKey = string.Empty;
}
