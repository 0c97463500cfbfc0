/*
 * Stores one value and passes it to a single bound action, once when the action is bound and again
 * on every set; values set before any binding are only stored.
 */
using System;

namespace OBRIVIK.MOB.PRO.Shared.Models
{
    public class Dynamic<T>
    {
        private T _value;

        private event Action<T> Binding;

        public void BindAndFire(Action<T> action)
        {
            // Plain assignment replaces any earlier action instead of adding to it.
            Binding = action;
            Binding(Value);
        }

        public T Value
        {
            get
            {
                return _value;
            }

            set
            {
                _value = value;
                if (Binding != null) Binding(value);
            }
        }

        public Dynamic(T value)
        {
            _value = value;
        }

        ~Dynamic()
        {
            Binding = null;
        }
    }
}
