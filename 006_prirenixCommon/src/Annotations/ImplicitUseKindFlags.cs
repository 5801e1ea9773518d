using System;

namespace prirenix.Common.Annotations
{
    /// <summary>
    /// Flags enum: values are single bits that can be combined with bitwise OR.
    /// </summary>
    [Flags]
    public enum ImplicitUseKindFlags
    {
        /// <summary>
        /// Default combines Access, Assign and fixed-signature instantiation, so it equals 0x7.
        /// </summary>
        Default = Access | Assign | InstantiatedWithFixedConstructorSignature,

        Access = 0x1,

        Assign = 0x2,

        InstantiatedWithFixedConstructorSignature = 0x4,

        InstantiatedNoFixedConstructorSignature = 0x8
    }
}
