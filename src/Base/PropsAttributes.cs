using System;

namespace Calvetix.XB.Epma.Base
{
    /// <summary>
    /// Marks a settings class built on <see cref="PropsBase"/>.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class PropsClassAttribute : Attribute
    {
    }

    /// <summary>
    /// Marks the nested Item enum of a settings class.
    /// </summary>
    [AttributeUsage(AttributeTargets.Enum)]
    public class PropsEnumAttribute : Attribute
    {
    }

    /// <summary>
    /// Declares the value type of one Item enum field.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class PropItemAttribute : Attribute
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="type">type of the item's value</param>
        public PropItemAttribute(Type type)
        {
            Type = type;
        }

        /// <summary>
        /// Type of the item's value
        /// </summary>
        public Type Type { get; private set; }
    }

    /// <summary>
    /// Declares an Item enum field as a <see cref="PropsList{T}"/> of the given settings class.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class PropListAttribute : Attribute
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="type">settings class of the list's elements</param>
        public PropListAttribute(Type type)
        {
            Type = type;
        }

        /// <summary>
        /// Settings class of the list's elements
        /// </summary>
        public Type Type { get; private set; }
    }
}
