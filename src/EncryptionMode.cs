/// <summary>
/// Encryption modes with explicit values 0 and 10, payload or datagram.
/// </summary>
public enum EncryptionMode
{
    PayloadEncryption = 0,
    DatagramEncryption = 10
}
