/*
 * Two error output choices: message alone, or message with code.
 */
namespace BKHandler
{
    public enum ErrorMessageType
    {
        OnlyMessage = 0,
        MessageAndCode = 1,
    }
}
