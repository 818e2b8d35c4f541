using System;

namespace CCGKit
{
    /// <summary>
    /// Specifies an order for a field instead of relying on the field
    /// ordering inside the class.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, Inherited = false, AllowMultiple = false)]
    public sealed class OrderAttribute : Attribute
    {
        /// <summary>
        /// Fixed at construction; the Order getter only reads it.
        /// </summary>
        readonly int order;

        public int Order
        {
            get
            {
                return order;
            }
        }

        /// <summary>
        /// Only one per member is allowed, and it is not inherited by overriding members.
        /// </summary>
        public OrderAttribute(int order)
        {
            this.order = order;
        }
    }
}
