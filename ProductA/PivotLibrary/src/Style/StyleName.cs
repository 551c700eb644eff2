/*
 * A style name paired with a priority. Equality treats a null or empty name as a wildcard: names
 * must match only when both are non-empty, and the priorities must always be equal. So an empty
 * name equals "cell" at the same priority, and the hash uses only the priority.
 */
namespace PivotLibrary.Style
{
    public class StyleName
    {
        public string Name { get; private set; }
        public StylePriority Priority { get; private set; }

        public StyleName(string name, StylePriority priority)
        {
            Name = name;
            Priority = priority;
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (obj is StyleName)
            {
                var styleName = obj as StyleName;

                if (Name != styleName.Name && !string.IsNullOrEmpty(Name) && !string.IsNullOrEmpty(styleName.Name))
                    return false;

                var prioriyMatch = Priority == styleName.Priority;

                return prioriyMatch;
            }
            else return false;
        }

        public override int GetHashCode()
        {
            var hash = 19;
            // Name is left out, as Equals ignores it for an empty (wildcard) name.
            hash = hash * 39 + Priority.GetHashCode();

            return hash;
        }

        public override string ToString()
        {
            // Shows the priority as its integer value, e.g. a priority of value 2 gives "cell
            // [2]".
            return string.Format("{0} [{1}]", Name, (int)Priority);
        }
    }
}
