/*
 * Stores the settings of a class as a name-to-value dictionary whose items come from the fields of
 * a nested enum that carry PropItem or PropList attributes. The attribute scan runs once per enum
 * type and is cached in a static table. Values are read and written through the two indexers;
 * writing marks the object dirty, and Dirty also looks into child settings and lists. CopyTo and
 * Clone copy deeply. SaveXml and LoadXml write and read nested XML elements named after items,
 * with scalars formatted culture-invariantly, and LoadXml ends with ClearDirty so freshly loaded
 * settings count as unchanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Linq;
using Calvetix.XB.Epma.Types;

namespace Calvetix.XB.Epma.Base
{
    /// <summary>
    /// Property bag of a settings class, keyed by the fields of its nested Item enum.
    /// Every item holds a value of the type its [PropItem] / [PropList] attribute gives;
    /// the bag tracks changes and persists itself as XML.
    /// </summary>
    public abstract class PropsBase
    {
        #region Nested type
        /// <summary>
        /// Name and value type of one item
        /// </summary>
        private class ItemInfo
        {
            /// <summary>
            /// Item name as the enum field name; it is also the dictionary key and the XML element
            /// name.
            /// </summary>
            public string Name;
            /// <summary>
            /// Value type for plain items; for list items, the element settings class.
            /// </summary>
            public Type Type;
            /// <summary>
            /// Set when only [PropList] marks the field.
            /// </summary>
            public bool IsList;
        }
        #endregion

        #region Fields
        /// <summary>
        /// Shared by all instances and threads and keyed by enum type; guarded by the lock in
        /// GetItemInfos.
        /// </summary>
        private static readonly Dictionary<Type, ItemInfo[]> itemInfos = new Dictionary<Type, ItemInfo[]>();

        /// <summary>
        /// Items in the order reflection returns the enum fields; ToXml writes them in this order.
        /// </summary>
        private readonly ItemInfo[] infos;
        private readonly Dictionary<string, object> items = new Dictionary<string, object>();
        /// <summary>
        /// Written as the root attribute by ToXml; FromXml replaces it with the file's version when
        /// one is present.
        /// </summary>
        private string version;
        /// <summary>
        /// Covers only this object's own items; children and lists keep their own flags, which
        /// Dirty combines.
        /// </summary>
        private bool dirty;
        #endregion

        #region Constructor
        /// <summary>
        /// Registers the items of the Item enum, each with the default value of its type.
        /// </summary>
        /// <param name="itemEnumType">the nested Item enum of the settings class</param>
        /// <param name="version">version written with the settings</param>
        protected PropsBase(Type itemEnumType, string version)
        {
            this.version = version;
            infos = GetItemInfos(itemEnumType);
            foreach (ItemInfo info in infos)
            {
                // Each item starts with the default from CreateDefault, e.g. 0 for int, false for
                // bool, an empty PropsList for a list item.
                items[info.Name] = CreateDefault(info);
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Value of an item; setting null gives the item the default value of its type
        /// </summary>
        public object this[Enum item]
        {
            // Goes through the string indexer, so an unknown item throws ArgumentException there.
            get { return this[item.ToString()]; }
            set
            {
                CheckItem(item.ToString());
                // Null is replaced by the type default, e.g. a string item set to null holds
                // string.Empty. The flag is set even when the new value equals the old one.
                items[item.ToString()] = value ?? CreateDefault(infos.First(info => info.Name == item.ToString()));
                dirty = true;
            }
        }

        /// <summary>
        /// Value of an item by its name
        /// </summary>
        public object this[string itemName]
        {
            get
            {
                CheckItem(itemName);
                return items[itemName];
            }
        }

        /// <summary>
        /// True when an item, a child or a list element changed since construction, Load or ClearDirty
        /// </summary>
        public bool Dirty
        {
            get
            {
                // Recursive: one changed list element several levels down makes every ancestor
                // report dirty.
                return dirty || items.Values.Any(value =>
                    (value is PropsBase && ((PropsBase)value).Dirty) || (value is IPropsList && ((IPropsList)value).Dirty));
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Clears the dirty state of this object, its children and lists.
        /// </summary>
        public void ClearDirty()
        {
            dirty = false;
            // Walks the same children and lists as Dirty, so all of them read clean afterwards.
            foreach (object value in items.Values)
            {
                if (value is PropsBase)
                {
                    ((PropsBase)value).ClearDirty();
                }
                else if (value is IPropsList)
                {
                    ((IPropsList)value).ClearDirty();
                }
            }
        }

        /// <summary>
        /// Copies every item deeply into the target (children and lists are copied, not shared).
        /// </summary>
        public void CopyTo(PropsBase target)
        {
            // Copying onto itself is skipped; otherwise clearing the target list would also empty
            // the source list being copied.
            if (target == null || ReferenceEquals(target, this))
            {
                return;
            }
            // Only items the target also has are copied, so a target of another settings class
            // receives just the item names both share.
            foreach (ItemInfo info in infos.Where(info => target.items.ContainsKey(info.Name)))
            {
                object value = items[info.Name];
                IPropsList targetList = target.items[info.Name] as IPropsList;
                if (value is IPropsList && targetList != null)
                {
                    // The target keeps its own list object; it is emptied and refilled with
                    // clones, so the two objects share no elements.
                    targetList.Clear();
                    foreach (PropsBase element in (IPropsList)value)
                    {
                        targetList.Add(Clone(element));
                    }
                }
                else
                {
                    target.items[info.Name] = CopyValue(value);
                }
            }
            // The target is marked changed even if no item differed.
            target.dirty = true;
        }

        /// <summary>
        /// Deep copy of the source, of its runtime type.
        /// </summary>
        public static PropsBase Clone(PropsBase source)
        {
            if (source == null)
            {
                return null;
            }
            // The runtime type needs a public parameterless constructor; Activator.CreateInstance
            // throws otherwise.
            PropsBase clone = (PropsBase)Activator.CreateInstance(source.GetType());
            source.CopyTo(clone);
            return clone;
        }

        /// <summary>
        /// Writes the settings to a file.
        /// </summary>
        public void SaveAs(string path)
        {
            File.WriteAllText(path, SaveXml(), Encoding.UTF8);
        }

        /// <summary>
        /// Reads the settings from a file; a file that does not exist leaves the values as they are.
        /// </summary>
        public void Load(string path)
        {
            // A missing file changes nothing and leaves the dirty state as it was.
            if (File.Exists(path))
            {
                LoadXml(File.ReadAllText(path, Encoding.UTF8));
            }
        }

        /// <summary>
        /// The settings as an XML string.
        /// </summary>
        public string SaveXml()
        {
            // The root element is named after the runtime class, e.g. CondBeamProp.
            return ToXml(GetType().Name).ToString();
        }

        /// <summary>
        /// Reads the settings from an XML string written by <see cref="SaveXml"/>.
        /// </summary>
        public void LoadXml(string xml)
        {
            FromXml(XElement.Parse(xml));
            // Runs after parsing so the loaded values, including rebuilt lists and children, count
            // as unchanged.
            ClearDirty();
        }
        #endregion

        #region Private methods
        private static ItemInfo[] GetItemInfos(Type itemEnumType)
        {
            // The lock covers both lookup and insertion, so concurrent first uses of one enum
            // build a single cached array.
            lock (itemInfos)
            {
                ItemInfo[] result;
                if (!itemInfos.TryGetValue(itemEnumType, out result))
                {
                    List<ItemInfo> list = new List<ItemInfo>();
                    // The public static fields of an enum are its members.
                    foreach (FieldInfo field in itemEnumType.GetFields(BindingFlags.Public | BindingFlags.Static))
                    {
                        PropItemAttribute item = field.GetCustomAttribute<PropItemAttribute>();
                        PropListAttribute listItem = field.GetCustomAttribute<PropListAttribute>();
                        // Members with neither attribute are not items and cannot be read or set.
                        if (item != null || listItem != null)
                        {
                            // When a member carries both attributes, PropItem decides the type and
                            // IsList is false.
                            list.Add(new ItemInfo { Name = field.Name, Type = item != null ? item.Type : listItem.Type, IsList = item == null });
                        }
                    }
                    result = list.ToArray();
                    itemInfos[itemEnumType] = result;
                }
                return result;
            }
        }

        private void CheckItem(string itemName)
        {
            if (!items.ContainsKey(itemName))
            {
                throw new ArgumentException(GetType().Name + " has no item " + itemName);
            }
        }

        private static object CreateDefault(ItemInfo info)
        {
            if (info.IsList)
            {
                // A list item gets an empty PropsList<T> of its element class.
                return Activator.CreateInstance(typeof(PropsList<>).MakeGenericType(info.Type));
            }
            if (info.Type == typeof(string))
            {
                return string.Empty;
            }
            // The unit types default to zero in Å, kV and nA.
            if (info.Type == typeof(Wavelength))
            {
                return new Wavelength(0, WavelengthUnit.AA);
            }
            if (info.Type == typeof(Voltage))
            {
                return new Voltage(0, VoltageUnit.kV);
            }
            if (info.Type == typeof(Current))
            {
                return new Current(0, CurrentUnit.nA);
            }
            // Other value types such as int, bool and enums get their zero value, e.g. the enum
            // member with value 0; settings classes get a fresh instance; anything else starts as
            // null, which ToXml leaves out.
            if (info.Type.IsValueType || typeof(PropsBase).IsAssignableFrom(info.Type))
            {
                return Activator.CreateInstance(info.Type);
            }
            return null;
        }

        private static object CopyValue(object value)
        {
            // Child settings are cloned and Wavelength values copied; everything else, including
            // strings, Voltage and Current, is passed on unchanged.
            if (value is PropsBase)
            {
                return Clone((PropsBase)value);
            }
            if (value is Wavelength)
            {
                return ((Wavelength)value).Clone();
            }
            return value;
        }

        private XElement ToXml(string name)
        {
            XElement element = new XElement(name, new XAttribute("version", version));
            foreach (ItemInfo info in infos)
            {
                object value = items[info.Name];
                if (value is PropsBase)
                {
                    // A child settings object becomes a nested element named after the item,
                    // holding its own version and items.
                    element.Add(((PropsBase)value).ToXml(info.Name));
                }
                else if (value is IPropsList)
                {
                    // A list becomes one element named after the item, with one child per element
                    // named after the element class, e.g. <Sequences><CondMeasureSeqProp
                    // .../></Sequences>.
                    element.Add(new XElement(info.Name, ((IPropsList)value).Cast<PropsBase>().Select(e => e.ToXml(info.Type.Name))));
                }
                else if (value != null)
                {
                    // Scalars are stored as element text; null values are skipped.
                    element.Add(new XElement(info.Name, FormatValue(value)));
                }
            }
            return element;
        }

        private void FromXml(XElement element)
        {
            // A missing version attribute keeps the current version.
            version = (string)element.Attribute("version") ?? version;
            foreach (ItemInfo info in infos)
            {
                XElement child = element.Element(info.Name);
                if (child == null)
                {
                    // Items absent from the XML keep their current values, so files written with
                    // fewer items still load.
                    continue;
                }
                if (info.IsList)
                {
                    IPropsList list = (IPropsList)items[info.Name];
                    // The existing list is cleared and refilled in element order; the child
                    // element names are not checked.
                    list.Clear();
                    foreach (XElement e in child.Elements())
                    {
                        PropsBase props = (PropsBase)Activator.CreateInstance(info.Type);
                        props.FromXml(e);
                        list.Add(props);
                    }
                }
                else if (typeof(PropsBase).IsAssignableFrom(info.Type))
                {
                    // An existing child object is filled in place; a new one is created only when
                    // the item holds none.
                    PropsBase props = items[info.Name] as PropsBase ?? (PropsBase)Activator.CreateInstance(info.Type);
                    props.FromXml(child);
                    items[info.Name] = props;
                }
                else
                {
                    // ParseValue throws on text it cannot convert to the item's type.
                    items[info.Name] = ParseValue(child.Value, info.Type);
                }
            }
        }

        private static string FormatValue(object value)
        {
            if (value is double)
            {
                // Round-trip format with the invariant culture, so values parse back exactly and
                // with a decimal point whatever the machine's culture.
                return ((double)value).ToString("R", CultureInfo.InvariantCulture);
            }
            if (value is float)
            {
                return ((float)value).ToString("R", CultureInfo.InvariantCulture);
            }
            if (value is Wavelength)
            {
                // Only the raw number is written; ParseValue reads it back as Å.
                return ((Wavelength)value).RawValue.ToString("R", CultureInfo.InvariantCulture);
            }
            if (value is Voltage || value is Current)
            {
                // Written with their own ToString and read back with their Parse methods.
                return value.ToString();
            }
            // Other types go through their TypeDescriptor converter, e.g. an int as "100", a bool
            // as "True", an enum by member name.
            return TypeDescriptor.GetConverter(value.GetType()).ConvertToInvariantString(value);
        }

        private static object ParseValue(string text, Type type)
        {
            if (type == typeof(string))
            {
                // Strings are taken as they stand; an empty element gives string.Empty.
                return text;
            }
            if (type == typeof(double))
            {
                return double.Parse(text, CultureInfo.InvariantCulture);
            }
            if (type == typeof(float))
            {
                return float.Parse(text, CultureInfo.InvariantCulture);
            }
            if (type == typeof(Wavelength))
            {
                return new Wavelength(double.Parse(text, CultureInfo.InvariantCulture), WavelengthUnit.AA);
            }
            if (type == typeof(Voltage))
            {
                return Voltage.Parse(text);
            }
            if (type == typeof(Current))
            {
                return Current.Parse(text);
            }
            // Remaining types such as int, bool and enums use the same converter as FormatValue.
            return TypeDescriptor.GetConverter(type).ConvertFromInvariantString(text);
        }
        #endregion
    }
}
