/*
 * Task state stored as a number: active is 0, close is 1.
 */
namespace Sellerix.Notification.Common.Types
{
    public enum TaskStatusType
    {
        active,
        close
    }
}
