/*
 * Subject side of an observer pattern: observers subscribe, unsubscribe and get an entity's
 * events.
 */
namespace RollingBall
{
    public interface IObservable
    {
        void AddObserver(IObserver observer);
        void RemoveObserver(IObserver observer);
        void NotifyObservers(IEntity entity, EventType @event);
    }
}
