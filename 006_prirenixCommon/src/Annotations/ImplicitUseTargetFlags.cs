using System;

namespace prirenix.Common.Annotations
{
    [Flags]
    public enum ImplicitUseTargetFlags
    {
        /// <summary>
        /// Default marks only the annotated item itself, not its members.
        /// </summary>
        Default = Itself,

        Itself = 0x1,

        Members = 0x2,

        /// <summary>
        /// WithMembers covers the item and its members, equal to 0x3.
        /// </summary>
        WithMembers = Itself | Members
    }
}
