using System;

namespace ELBENOR.Annotations
{
    /// <summary>
    /// Specify which parts of a marked entity are considered to be used implicitly.
    /// </summary>
    [Flags]
    public enum ImplicitUseTargetFlags
    {
        /// <summary>
        /// Default equals Itself (1), so members count as used only when Members or WithMembers is
        /// given.
        /// </summary>
        Default = Itself,
        Itself = 1,
        /// <summary>Members of entity marked with attribute are considered used</summary>
        Members = 2,
        /// <summary> Entity marked with attribute and its members are considered used </summary>
        WithMembers = Itself | Members
    }
}
