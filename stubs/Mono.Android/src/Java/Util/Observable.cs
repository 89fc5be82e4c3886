// Stand-in for Java.Util.Observable (Mono.Android): observers are told of a change once it is marked.
namespace Java.Util
{
    public class Observable : Java.Lang.Object
    {
        readonly List<IObserver> observers = new List<IObserver>();
        bool changed;

        /// <summary>
        /// A null observer is added here; java.util.Observable throws NullPointerException.
        /// </summary>
        public virtual void AddObserver(IObserver o)
        {
            lock (observers)
            {
                if (!observers.Contains(o))
                {
                    observers.Add(o);
                }
            }
        }

        public virtual void DeleteObserver(IObserver o)
        {
            lock (observers)
            {
                observers.Remove(o);
            }
        }

        public virtual void SetChanged()
        {
            changed = true;
        }

        public virtual void NotifyObservers()
        {
            NotifyObservers(null);
        }

        public virtual void NotifyObservers(Java.Lang.Object? arg)
        {
            IObserver[] current;
            lock (observers)
            {
                if (!changed)
                {
                    return;
                }
                changed = false;
                current = observers.ToArray();
            }
            for (int i = current.Length - 1; i >= 0; i--)
            {
                current[i].Update(this, arg);
            }
        }
    }
}
