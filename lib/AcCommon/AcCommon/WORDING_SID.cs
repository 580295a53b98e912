/*
 * Holds word ids as compile-time int constants, so callers can look up display text with
 * WordingCtrl.GetWord by name instead of by a bare number. An id that no loaded word file holds,
 * and that SetWord has not set, gives an empty string there. No error is raised. Because these are
 * const, their values are copied into every caller when it is compiled. Changing a value here
 * therefore takes effect in other assemblies only after they are rebuilt.
 */
namespace Lorvolin.Bus.AdminConsole.AcCommon
{
    /// <summary>
    /// 語句ID (words_*.csv の ID): each name is ID + the word id, and its value is that id.
    /// </summary>
    public static class WORDING_SID
    {
        /// <summary>
        /// The constants are listed in ascending numeric order, grouped by their leading digits.
        /// The ids kept in the WordingCtrl_Index enum, such as 11150022 and 13160004, do not appear
        /// in this list. A lookup needs whichever of the two holds the id.
        /// </summary>
        public const int ID11100001 = 11100001;
        public const int ID11150001 = 11150001;
        public const int ID11150006 = 11150006;
        public const int ID11150007 = 11150007;
        public const int ID11150008 = 11150008;
        public const int ID11150009 = 11150009;
        public const int ID11150010 = 11150010;
        public const int ID11150011 = 11150011;
        public const int ID11150012 = 11150012;
        public const int ID11150013 = 11150013;
        public const int ID11150015 = 11150015;
        public const int ID11150016 = 11150016;
        public const int ID11150017 = 11150017;
        public const int ID11150020 = 11150020;
        public const int ID11150025 = 11150025;
        public const int ID11150026 = 11150026;
        public const int ID11150028 = 11150028;
        public const int ID11150030 = 11150030;
        public const int ID11150037 = 11150037;
        public const int ID11150039 = 11150039;
        public const int ID11150058 = 11150058;
        public const int ID11150061 = 11150061;
        public const int ID11150069 = 11150069;
        public const int ID11150074 = 11150074;
        public const int ID11150082 = 11150082;
        public const int ID11150089 = 11150089;
        public const int ID11150109 = 11150109;
        public const int ID11150110 = 11150110;
        public const int ID11150111 = 11150111;
        public const int ID11150112 = 11150112;
        public const int ID11150113 = 11150113;
        public const int ID11150114 = 11150114;
        public const int ID11150115 = 11150115;
        public const int ID11150116 = 11150116;
        public const int ID11150118 = 11150118;
        public const int ID11150119 = 11150119;
        public const int ID11150123 = 11150123;
        public const int ID11150124 = 11150124;
        public const int ID11150125 = 11150125;
        public const int ID11150126 = 11150126;
        public const int ID11150130 = 11150130;
        public const int ID11150131 = 11150131;
        public const int ID11150132 = 11150132;
        public const int ID11150138 = 11150138;
        public const int ID13070001 = 13070001;
        public const int ID13080001 = 13080001;
        public const int ID13080011 = 13080011;
        public const int ID13080012 = 13080012;
        public const int ID13080013 = 13080013;
        public const int ID13120008 = 13120008;
        public const int ID13160001 = 13160001;
        public const int ID13170010 = 13170010;
        public const int ID13500002 = 13500002;
        public const int ID13500003 = 13500003;
        public const int ID13500004 = 13500004;
        public const int ID13500005 = 13500005;
        public const int ID13600016 = 13600016;
        public const int ID13600801 = 13600801;
        public const int ID13600802 = 13600802;
        public const int ID13600803 = 13600803;
        public const int ID13600804 = 13600804;
        public const int ID13600805 = 13600805;
        public const int ID13600806 = 13600806;
        public const int ID13600807 = 13600807;
        public const int ID13600808 = 13600808;
        public const int ID13600809 = 13600809;
        public const int ID13600810 = 13600810;
        public const int ID13600811 = 13600811;
        public const int ID13600813 = 13600813;
        public const int ID13600814 = 13600814;
        public const int ID13600815 = 13600815;
        public const int ID13600816 = 13600816;
        public const int ID13600817 = 13600817;
        public const int ID13600818 = 13600818;
        public const int ID13600819 = 13600819;
        public const int ID13600820 = 13600820;
        public const int ID13600821 = 13600821;
        public const int ID13600822 = 13600822;
        public const int ID13600823 = 13600823;
        public const int ID13600824 = 13600824;
        public const int ID13600825 = 13600825;
        public const int ID13600826 = 13600826;
        public const int ID13600827 = 13600827;
        public const int ID13600829 = 13600829;
        public const int ID13600830 = 13600830;
        /// <summary>
        /// This id and the two after it have nine digits, while those above have eight. The name
        /// still spells the value exactly, so 140000014 is looked up as 140000014. All three stay
        /// well below the largest int value.
        /// </summary>
        public const int ID140000014 = 140000014;
        public const int ID140000015 = 140000015;
        public const int ID140000110 = 140000110;
    }
}
