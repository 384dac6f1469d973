/*
 * Observer side: receives the entity and the EventType whenever a subject notifies.
 */
namespace RollingBall
{
    public interface IObserver
    {
        void OnNotify(IEntity entity, EventType @event);
    }
}
