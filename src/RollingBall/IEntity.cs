/*
 * Contract for objects that can refresh their own information on request.
 */
namespace RollingBall
{
    public interface IEntity
    {
        void UpdateInfo();
    }
}
