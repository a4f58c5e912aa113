namespace LauncherSupport.Library.Utils
{
    using global::LauncherSupport.Library.Models;
    using global::System.Text.Json.Serialization;

    [JsonSourceGenerationOptions(WriteIndented = false, GenerationMode = JsonSourceGenerationMode.Metadata)]
    [JsonSerializable(typeof(Result<string>))]
    [JsonSerializable(typeof(Result<HardwareDriveInfo[]>))]
    [JsonSerializable(typeof(Result<CrashInfo>))]
    public partial class JsonContext : JsonSerializerContext
    {
    }
}
