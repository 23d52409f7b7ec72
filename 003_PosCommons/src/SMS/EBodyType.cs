/*
 * Internal choice of message body format, XML or JSON, stored as uint.
 */
namespace PosCommons.SMS
{
    internal enum EBodyType : uint
    {
        EType_XML = 0x0000,
        EType_JSON = 0x0001       
    }

}
