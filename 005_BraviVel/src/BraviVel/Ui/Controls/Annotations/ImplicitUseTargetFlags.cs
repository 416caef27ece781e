using System;

namespace BraviVel.Ui.Controls.Annotations {
    [Flags]
    public enum ImplicitUseTargetFlags
    {
        /// <summary>
        /// Default names Itself, declared below; C# resolves enum members by name, so Default
        /// equals 1.
        /// </summary>
        Default = Itself,
        Itself = 1,
        /// <summary>Members of entity marked with attribute are considered used</summary>
        Members = 2,
        WithMembers = Itself | Members
    }
}
