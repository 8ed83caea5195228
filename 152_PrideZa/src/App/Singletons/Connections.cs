/*
 * Declares a long run of sealed classes, each holding one or two static readonly fields typed as
 * the class itself, plus a uint-backed enum of result codes with a zero success member. The
 * classes have no methods, constructors or instance state, so nothing in them runs at call time.
 * Other code can only read their static fields through the type name. The enum members are plain
 * named constants that callers compare or cast against.
 */
using System.Security.Cryptography;

namespace App.Singletons
{
    /// <summary>
    /// Every holder below repeats this shape. The class is sealed, so no type can derive from it,
    /// and its field is reached as InstanceHolder02.SharedInstance rather than through an object.
    /// </summary>
    internal sealed class InstanceHolder02
    {
        /// <summary>
        /// Because the field is readonly, only this class's own field initializer or static
        /// constructor can set it, and every later reader sees the value fixed there. In a sealed
        /// class, protected internal reaches no further than internal, so the field is visible to
        /// the whole assembly and nowhere else.
        /// </summary>
        protected internal static readonly InstanceHolder02 SharedInstance;
    }

    internal sealed class InstanceHolder03
    {
        protected internal static readonly InstanceHolder03 SharedInstance;
    }

    internal sealed class InstanceHolder04
    {
        protected internal static readonly InstanceHolder04 SharedInstance;
    }

    internal sealed class InstanceHolder05
    {
        internal static readonly InstanceHolder05 Instance;
    }

    internal sealed class InstanceHolder06
    {
        internal static readonly InstanceHolder06 Instance;
    }

    internal sealed class InstanceHolder07
    {
        /// <summary>
        /// This class keeps two separate static fields of its own type. They are independent slots,
        /// so code that reads SharedInstance and code that reads Instance must not assume they
        /// share an object.
        /// </summary>
        protected internal static readonly InstanceHolder07 SharedInstance;
        /// <summary>
        /// This field is plain internal, unlike the protected internal one above. In a sealed class
        /// both end up visible to the same assembly-wide code.
        /// </summary>
        internal static readonly InstanceHolder07 Instance;
    }

    internal sealed class InstanceHolder08
    {
        protected internal static readonly InstanceHolder08 SharedInstance;
    }

    internal sealed class InstanceHolder09
    {
        internal static readonly InstanceHolder09 Instance;
    }

    internal sealed class InstanceHolder10
    {
        internal static readonly InstanceHolder10 Instance;
    }

    internal sealed class InstanceHolder11
    {
        internal static readonly InstanceHolder11 Instance;
    }

    internal sealed class InstanceHolder12
    {
        protected internal static readonly InstanceHolder12 SharedInstance;
    }

    internal sealed class InstanceHolder13
    {
        protected internal static readonly InstanceHolder13 SharedInstance;
    }

    internal sealed class InstanceHolder14
    {
        internal static readonly InstanceHolder14 Instance;
    }

    internal sealed class InstanceHolder15
    {
        internal static readonly InstanceHolder15 Instance;
    }

    internal sealed class InstanceHolder16
    {
        protected internal static readonly InstanceHolder16 SharedInstance;
    }

    internal sealed class InstanceHolder17
    {
        internal static readonly InstanceHolder17 Instance;
    }

    internal sealed class InstanceHolder18
    {
        protected internal static readonly InstanceHolder18 SharedInstance;
    }

    internal sealed class InstanceHolder19
    {
        protected internal static readonly InstanceHolder19 SharedInstance;
    }

    internal sealed class InstanceHolder20
    {
        protected internal static readonly InstanceHolder20 SharedInstance;
    }

    internal sealed class InstanceHolder21
    {
        protected internal static readonly InstanceHolder21 SharedInstance;
    }

    internal sealed class InstanceHolder22
    {
        protected internal static readonly InstanceHolder22 SharedInstance;
    }

    internal sealed class InstanceHolder23
    {
        protected internal static readonly InstanceHolder23 SharedInstance;
    }

    internal sealed class InstanceHolder24
    {
        protected internal static readonly InstanceHolder24 SharedInstance;
    }

    internal sealed class InstanceHolder25
    {
        internal static readonly InstanceHolder25 Instance;
    }

    internal sealed class InstanceHolder26
    {
        internal static readonly InstanceHolder26 Instance;
    }

    internal sealed class InstanceHolder27
    {
        internal static readonly InstanceHolder27 Instance;
    }

    internal sealed class InstanceHolder28
    {
        protected internal static readonly InstanceHolder28 SharedInstance;
    }

    internal sealed class InstanceHolder29
    {
        protected internal static readonly InstanceHolder29 SharedInstance;
    }

    internal sealed class InstanceHolder30
    {
        protected internal static readonly InstanceHolder30 SharedInstance;
    }

    internal sealed class InstanceHolder31
    {
        internal static readonly InstanceHolder31 Instance;
    }

    internal sealed class InstanceHolder32
    {
        protected internal static readonly InstanceHolder32 SharedInstance;
    }

    internal sealed class InstanceHolder33
    {
        protected internal static readonly InstanceHolder33 SharedInstance;
    }

    internal sealed class InstanceHolder34
    {
        protected internal static readonly InstanceHolder34 SharedInstance;
    }

    internal sealed class InstanceHolder35
    {
        internal static readonly InstanceHolder35 Instance;
    }

    internal sealed class InstanceHolder36
    {
        protected internal static readonly InstanceHolder36 SharedInstance;
    }

    internal sealed class InstanceHolder37
    {
        protected internal static readonly InstanceHolder37 SharedInstance;
    }

    internal sealed class InstanceHolder38
    {
        internal static readonly InstanceHolder38 Instance;
    }

    internal sealed class InstanceHolder39
    {
        protected internal static readonly InstanceHolder39 SharedInstance;
    }

    internal sealed class InstanceHolder40
    {
        protected internal static readonly InstanceHolder40 SharedInstance;
    }

    internal sealed class InstanceHolder41
    {
        protected internal static readonly InstanceHolder41 SharedInstance;
    }

    internal sealed class InstanceHolder42
    {
        protected internal static readonly InstanceHolder42 SharedInstance;
    }

    internal sealed class InstanceHolder43
    {
        protected internal static readonly InstanceHolder43 SharedInstance;
    }

    internal sealed class InstanceHolder44
    {
        protected internal static readonly InstanceHolder44 SharedInstance;
    }

    internal sealed class InstanceHolder45
    {
        internal static readonly InstanceHolder45 Instance;
    }

    internal sealed class InstanceHolder46
    {
        internal static readonly InstanceHolder46 Instance;
    }

    internal sealed class InstanceHolder47
    {
        protected internal static readonly InstanceHolder47 SharedInstance;
        /// <summary>
        /// This is the same pairing as in InstanceHolder07: two independent static slots under
        /// different names and modifiers, with neither tied to the other's value.
        /// </summary>
        internal static readonly InstanceHolder47 Instance;
    }

    internal sealed class InstanceHolder48
    {
        protected internal static readonly InstanceHolder48 SharedInstance;
    }

    internal sealed class InstanceHolder49
    {
        internal static readonly InstanceHolder49 Instance;
    }

    internal sealed class InstanceHolder50
    {
        internal static readonly InstanceHolder50 Instance;
    }

    internal sealed class InstanceHolder51
    {
        protected internal static readonly InstanceHolder51 SharedInstance;
    }

    internal sealed class InstanceHolder52
    {
        internal static readonly InstanceHolder52 Instance;
    }

    internal sealed class InstanceHolder53
    {
        internal static readonly InstanceHolder53 Instance;
    }

    internal sealed class InstanceHolder54
    {
        internal static readonly InstanceHolder54 Instance;
    }

    internal sealed class InstanceHolder55
    {
        protected internal static readonly InstanceHolder55 SharedInstance;
    }

    internal sealed class InstanceHolder56
    {
        protected internal static readonly InstanceHolder56 SharedInstance;
    }

    internal sealed class InstanceHolder57
    {
        protected internal static readonly InstanceHolder57 SharedInstance;
    }

    internal sealed class InstanceHolder58
    {
        internal static readonly InstanceHolder58 Instance;
    }

    internal sealed class InstanceHolder59
    {
        protected internal static readonly InstanceHolder59 SharedInstance;
    }

    internal sealed class InstanceHolder60
    {
        internal static readonly InstanceHolder60 Instance;
    }

    internal sealed class InstanceHolder61
    {
        protected internal static readonly InstanceHolder61 SharedInstance;
    }

    internal sealed class InstanceHolder62
    {
        protected internal static readonly InstanceHolder62 SharedInstance;
    }

    internal sealed class InstanceHolder63
    {
        protected internal static readonly InstanceHolder63 SharedInstance;
    }

    internal sealed class InstanceHolder64
    {
        internal static readonly InstanceHolder64 Instance;
    }

    internal sealed class InstanceHolder65
    {
        internal static readonly InstanceHolder65 Instance;
    }

    internal sealed class InstanceHolder66
    {
        internal static readonly InstanceHolder66 Instance;
    }

    internal sealed class InstanceHolder67
    {
        internal static readonly InstanceHolder67 Instance;
    }

    internal sealed class InstanceHolder68
    {
        protected internal static readonly InstanceHolder68 SharedInstance;
    }

    internal sealed class InstanceHolder69
    {
        protected internal static readonly InstanceHolder69 SharedInstance;
    }

    internal sealed class InstanceHolder70
    {
        internal static readonly InstanceHolder70 Instance;
    }

    internal sealed class InstanceHolder71
    {
        protected internal static readonly InstanceHolder71 SharedInstance;
    }

    internal sealed class InstanceHolder72
    {
        protected internal static readonly InstanceHolder72 SharedInstance;
    }

    internal sealed class InstanceHolder73
    {
        protected internal static readonly InstanceHolder73 SharedInstance;
    }

    internal sealed class InstanceHolder74
    {
        protected internal static readonly InstanceHolder74 SharedInstance;
    }

    internal sealed class InstanceHolder75
    {
        protected internal static readonly InstanceHolder75 SharedInstance;
    }

    internal sealed class InstanceHolder76
    {
        protected internal static readonly InstanceHolder76 SharedInstance;
    }

    internal sealed class InstanceHolder77
    {
        protected internal static readonly InstanceHolder77 SharedInstance;
    }

    internal sealed class InstanceHolder78
    {
        protected internal static readonly InstanceHolder78 SharedInstance;
    }

    internal sealed class InstanceHolder79
    {
        protected internal static readonly InstanceHolder79 SharedInstance;
    }

    internal sealed class InstanceHolder80
    {
        internal static readonly InstanceHolder80 Instance;
    }

    internal sealed class InstanceHolder81
    {
        protected internal static readonly InstanceHolder81 SharedInstance;
    }

    internal sealed class InstanceHolder82
    {
        internal static readonly InstanceHolder82 Instance;
    }

    internal sealed class InstanceHolder83
    {
        protected internal static readonly InstanceHolder83 SharedInstance;
    }

    internal sealed class InstanceHolder84
    {
        internal static readonly InstanceHolder84 Instance;
    }

    internal sealed class InstanceHolder85
    {
        internal static readonly InstanceHolder85 Instance;
    }

    internal sealed class InstanceHolder86
    {
        protected internal static readonly InstanceHolder86 SharedInstance;
    }

    internal sealed class InstanceHolder87
    {
        protected internal static readonly InstanceHolder87 SharedInstance;
    }

    internal sealed class InstanceHolder88
    {
        protected internal static readonly InstanceHolder88 SharedInstance;
    }

    internal sealed class InstanceHolder89
    {
        protected internal static readonly InstanceHolder89 SharedInstance;
    }

    internal sealed class InstanceHolder90
    {
        internal static readonly InstanceHolder90 Instance;
    }

    internal sealed class InstanceHolder91
    {
        protected internal static readonly InstanceHolder91 SharedInstance;
    }

    internal sealed class InstanceHolder92
    {
        internal static readonly InstanceHolder92 Instance;
    }

    internal sealed class InstanceHolder93
    {
        internal static readonly InstanceHolder93 Instance;
    }

    internal sealed class InstanceHolder94
    {
        internal static readonly InstanceHolder94 Instance;
    }

    internal sealed class InstanceHolder95
    {
        protected internal static readonly InstanceHolder95 SharedInstance;
    }

    internal sealed class InstanceHolder96
    {
        protected internal static readonly InstanceHolder96 SharedInstance;
    }

    internal sealed class InstanceHolder97
    {
        protected internal static readonly InstanceHolder97 SharedInstance;
    }

    internal sealed class InstanceHolder98
    {
        protected internal static readonly InstanceHolder98 SharedInstance;
    }

    internal sealed class InstanceHolder99
    {
        protected internal static readonly InstanceHolder99 SharedInstance;
    }

    internal sealed class InstanceHolder1002
    {
        protected internal static readonly InstanceHolder1002 SharedInstance;
    }

    internal sealed class InstanceHolder1012
    {
        protected internal static readonly InstanceHolder1012 SharedInstance;
    }

    internal sealed class InstanceHolder1022
    {
        internal static readonly InstanceHolder1022 Instance;
    }

    internal sealed class InstanceHolder1032
    {
        protected internal static readonly InstanceHolder1032 SharedInstance;
    }

    internal sealed class InstanceHolder1042
    {
        protected internal static readonly InstanceHolder1042 SharedInstance;
    }

    internal sealed class InstanceHolder1052
    {
        internal static readonly InstanceHolder1052 Instance;
    }

    internal sealed class InstanceHolder1062
    {
        protected internal static readonly InstanceHolder1062 SharedInstance;
    }

    internal sealed class InstanceHolder1072
    {
        internal static readonly InstanceHolder1072 Instance;
    }

    internal sealed class InstanceHolder1082
    {
        internal static readonly InstanceHolder1082 Instance;
    }

    internal sealed class InstanceHolder1092
    {
        internal static readonly InstanceHolder1092 Instance;
    }

    internal sealed class InstanceHolder1102
    {
        /// <summary>
        /// Here Instance is declared before SharedInstance. Declaration order sets the order in
        /// which static field initializers run, which matters only if one initializer reads the
        /// other field.
        /// </summary>
        internal static readonly InstanceHolder1102 Instance;
        protected internal static readonly InstanceHolder1102 SharedInstance;
    }

    internal sealed class InstanceHolder1112
    {
        protected internal static readonly InstanceHolder1112 SharedInstance;
    }

    internal sealed class InstanceHolder1122
    {
        protected internal static readonly InstanceHolder1122 SharedInstance;
    }

    internal sealed class InstanceHolder1132
    {
        internal static readonly InstanceHolder1132 Instance;
    }

    internal sealed class InstanceHolder1142
    {
        internal static readonly InstanceHolder1142 Instance;
    }

    internal sealed class InstanceHolder1152
    {
        internal static readonly InstanceHolder1152 Instance;
    }

    internal sealed class InstanceHolder1162
    {
        protected internal static readonly InstanceHolder1162 SharedInstance;
    }

    internal sealed class InstanceHolder1172
    {
        internal static readonly InstanceHolder1172 Instance;
    }

    internal sealed class InstanceHolder1182
    {
        protected internal static readonly InstanceHolder1182 SharedInstance;
    }

    /// <summary>
    /// The underlying type is uint because most members exceed int.MaxValue (2147483647); for
    /// example, 0x800B0001 is 2148204545. With the default int base, those constants would not fit.
    /// Casting any other uint to this type still succeeds and yields an unnamed value, so checks
    /// should test for specific members instead of assuming a cast lands on one of them.
    /// </summary>
    internal enum ResultCode : uint
    {
        /// <summary>
        /// Zero is also default(ResultCode), so an unset field or a fresh array slot of this type
        /// reads as StatusSuccess.
        /// </summary>
        StatusSuccess = 0x0000,
        Status01 = 0x800B0001,
        Status02 = 0x800B0002,
        Status03 = 0x800B0003,
        Status04 = 0x800B0004,
        /// <summary>
        /// From here the member suffix stops matching the low bits of the value. Status05 is
        /// 0x800B0100 while Status04 is 0x800B0004, so the number in the name is only a sequence
        /// label.
        /// </summary>
        Status05 = 0x800B0100,
        Status06 = 0x800B0111,
        /// <summary>
        /// Status07 breaks the ascending order: 0x80096010 is smaller than Status01's 0x800B0001.
        /// Comparisons with &lt; or sorting by value therefore do not follow the member names.
        /// </summary>
        Status07 = 0x80096010,
        Status08 = 0x800B0101,
        Status09 = 0x800B010C,
        /// <summary>
        /// Status10 (0x800B0109) is lower in value than Status09 (0x800B010C), another place where
        /// name order and value order differ.
        /// </summary>
        Status10 = 0x800B0109,
    }

    internal sealed class InstanceHolder1192
    {
        protected internal static readonly InstanceHolder1192 SharedInstance;
    }

    internal sealed class InstanceHolder1202
    {
        internal static readonly InstanceHolder1202 Instance;
    }

    internal sealed class InstanceHolder1212
    {
        protected internal static readonly InstanceHolder1212 SharedInstance;
    }

    internal sealed class InstanceHolder1222
    {
        internal static readonly InstanceHolder1222 Instance;
    }

    internal sealed class InstanceHolder1232
    {
        internal static readonly InstanceHolder1232 Instance;
    }

    internal sealed class InstanceHolder1242
    {
        protected internal static readonly InstanceHolder1242 SharedInstance;
    }

    internal sealed class InstanceHolder1252
    {
        protected internal static readonly InstanceHolder1252 SharedInstance;
    }

    internal sealed class InstanceHolder1262
    {
        internal static readonly InstanceHolder1262 Instance;
    }

    internal sealed class InstanceHolder1272
    {
        protected internal static readonly InstanceHolder1272 SharedInstance;
    }

    internal sealed class InstanceHolder1282
    {
        protected internal static readonly InstanceHolder1282 SharedInstance;
    }

    internal sealed class InstanceHolder1292
    {
        internal static readonly InstanceHolder1292 Instance;
    }

    internal sealed class InstanceHolder1302
    {
        internal static readonly InstanceHolder1302 Instance;
    }

    internal sealed class InstanceHolder1312
    {
        internal static readonly InstanceHolder1312 Instance;
    }

    internal sealed class InstanceHolder1322
    {
        protected internal static readonly InstanceHolder1322 SharedInstance;
    }

    internal sealed class InstanceHolder1332
    {
        protected internal static readonly InstanceHolder1332 SharedInstance;
    }

    internal sealed class InstanceHolder1342
    {
        protected internal static readonly InstanceHolder1342 SharedInstance;
    }

    internal sealed class InstanceHolder1352
    {
        protected internal static readonly InstanceHolder1352 SharedInstance;
    }

    internal sealed class InstanceHolder1362
    {
        internal static readonly InstanceHolder1362 Instance;
    }

    internal sealed class InstanceHolder1372
    {
        internal static readonly InstanceHolder1372 Instance;
    }

    internal sealed class InstanceHolder1382
    {
        protected internal static readonly InstanceHolder1382 SharedInstance;
    }

    internal sealed class InstanceHolder1392
    {
        protected internal static readonly InstanceHolder1392 SharedInstance;
    }

    internal sealed class InstanceHolder1402
    {
        protected internal static readonly InstanceHolder1402 SharedInstance;
    }
}
