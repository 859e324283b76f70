// Stand-in for Odin Inspector's attributes: editor layout only, no behaviour.
using System;

namespace Sirenix.OdinInspector
{
    public class TabGroupAttribute : Attribute
    {
        public TabGroupAttribute(string group, string tab)
        {
        }
    }

    public class ValueDropdownAttribute : Attribute
    {
        public ValueDropdownAttribute(string valuesGetter)
        {
        }
    }
}
