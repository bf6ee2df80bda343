/*
 * Defines a message that serializes to bytes and text; Predecessor lets messages link backward
 * into a chain.
 */
namespace common.lanvitia.net
{
    public interface IMessage
    {
        string Name { get; }
        IMessage Predecessor { get; set; }
        object PropertyBag { get; }
        bool IsTransferMessage { get; set; }
        bool IsSpecialMessage { get; }
        byte[] ToArray();
        string ToString();
    }
}
