/// <summary>
/// Encryption service that ISec implements; nothing calls through it, so it names no member.
/// </summary>
public interface IAS
{
}
