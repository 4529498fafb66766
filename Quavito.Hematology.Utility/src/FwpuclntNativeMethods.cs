using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using NativeGuid = Quavito.Hematology.Utility.WinNtNativeMethods.NativeGuid;

namespace Quavito.Hematology.Utility
{
    // See http://msdn.microsoft.com/ja-jp/library/windows/desktop/aa364175(v=vs.85).aspx
    // See http://www.faqforge.com/windows/windows7-firewall-log-sample-v4-v6/

    [System.CodeDom.Compiler.GeneratedCode("ByManualWritten", "1.0")]
    public class FwpuclntNativeMethods
    {
        #region APIs

        [DllImport("Fwpuclnt.dll", ExactSpelling = true, SetLastError = true)]
        public static extern UInt32 FwpmEngineOpen0(
            IntPtr serverName,
            UInt32 authnService,
            IntPtr authIdentity,
            IntPtr session,
            ref IntPtr enginHandle);

        [DllImport("Fwpuclnt.dll", ExactSpelling = true, SetLastError = true)]
        public static extern UInt32 FwpmEngineClose0(
            IntPtr engineHandle);

        [DllImport("Fwpuclnt.dll", ExactSpelling = true, SetLastError = true)]
        public static extern UInt32 FwpmFilterCreateEnumHandle0(
            IntPtr engineHandle,
            ref FwpmFilterEnumTemplate0 enumTemplate,
            ref IntPtr enumHandle);

        [DllImport("Fwpuclnt.dll", ExactSpelling = true, SetLastError = true)]
        public static extern UInt32 FwpmFilterDestroyEnumHandle0(
            IntPtr engineHandle,
            IntPtr enumHandle);

        [DllImport("Fwpuclnt.dll", ExactSpelling = true, SetLastError = true)]
        public static extern UInt32 FwpmFilterEnum0(
            IntPtr engineHandle,
            IntPtr enumHandle,
            UInt32 numEntriesRequested,
            ref IntPtr entries,
            ref UInt32 numEntriesReturned);

        [DllImport("Fwpuclnt.dll", ExactSpelling = true, SetLastError = true)]
        public static extern void FwpmFreeMemory0(
            ref IntPtr p);

        #endregion

        #region Enums

        /// <summary>
        /// This function call enters an authenticated state to the local server's firewall. 
        /// It should be called at the beginning of each session and be matched with a call 
        /// to FwpmEngineClose0. 
        /// </summary>             
        /// <param name="serverName">This parameter is reserved for future use and should 
        /// be set to NULL value.</param>
        /// <param name="authnService">Authentication service used for authentication. 
        /// This parameter must be set to FWPM_AUTHN_SERVICE_TYPE.</param>  
        /// <param name="authIdentity">Only the FWPM_AUTN_SERVICE_DEFAULT, 
        /// FWPM_AUTHN_SERVICE_NONE, and FWPM_AUTN_SERVICE_WINNT types are currently 
        /// supported. Other types will cause FWP_E_INVALID_FLAGS to be returned. This 
        /// parameter can be set to NULL value if the FWPM_AUTHN_SERVICE_DEFAULT type 
        /// is used.</param>
        /// <param name="session">Information about a local server's firewall session. If 
        /// nonNULL, the rest of the members in FWPM_DISPLAY_DATA0 should be initialized 
        /// with the authentication information. This parameter is highly recommended to 
        /// use in order to provide with information about the current firewall 
        /// session.</param>    
        public enum AuthnServiceNameType : uint
        {
            AuthWinNt = 10,

            AuthDefault = 0xFFFFFFFF
        }

        [Flags]
        public enum FwpmFilterFlag : uint
        {
            FWPM_FILTER_FLAG_NONE = 0x00000000,
            FWPM_FILTER_FLAG_PERSISTENT = 0x00000001,
            FWPM_FILTER_FLAG_BOOTTIME = 0x00000002,
            FWPM_FILTER_FLAG_HAS_PROVIDER_CONTEXT = 0x00000004,
            FWPM_FILTER_FLAG_CLEAR_ACTION_RIGHT = 0x00000008,
            FWPM_FILTER_FLAG_PERMIT_IF_CALLOUT_UNREGISTERED = 0x00000010,
            FWPM_FILTER_FLAG_DISABLED = 0x00000020,
            FWPM_FILTER_FLAG_INDEXED = 0x00000040,
            FWPM_FILTER_FLAG_HAS_SECURITY_REALM_PROVIDER_CONTEXT = 0x00000080,
            FWPM_FILTER_FLAG_SYSTEMOS_ONLY = 0x00000100,
            FWPM_FILTER_FLAG_GAMEOS_ONLY = 0x00000200,
            FWPM_FILTER_FLAG_SILENT_MODE = 0x00000400,
            FWPM_FILTER_FLAG_IPSEC_NO_ACQUIRE_INITIATE = 0x00000800
        }

        /*
        * Reserved Actions
        */

        // Flags for FWPM_ACTION0->type.

        /// <summary>
        /// For arbitration mode filter, the action mask needs to be set to this value.
        /// </summary>
        public enum FwpAction : uint
        {
            /// <summary>
            /// This is an indicator of whether a terminating action was specified in the filter or not.
            /// </summary>
            FWP_ACTION_FLAG_TERMINATING = 0x00001000,

            /// <summary>
            /// This is an indicator of whether a non-terminating action was specified in the filter or not.
            /// </summary>
            FWP_ACTION_FLAG_NON_TERMINATING = 0x00002000,

            /// <summary>
            /// This is an indicator of whether a callout action was specified in the filter or not.
            /// </summary>
            FWP_ACTION_FLAG_CALLOUT = 0x00004000,

            /// <summary>
            /// The filter will terminate the search if a match is found and block the traffic.
            /// </summary>
            FWP_ACTION_BLOCK = (0x00000001 | FWP_ACTION_FLAG_TERMINATING),

            /// <summary>
            /// The filter will terminate the search if a match is found and allow the traffic.
            /// </summary>
            FWP_ACTION_PERMIT = (0x00000002 | FWP_ACTION_FLAG_TERMINATING),

            /// <summary>
            /// The filter will terminate the search if a match is found and allow the traffic. 
            /// BFE will invoke the callouts first to make the ultimate decision.
            /// </summary>
            FWP_ACTION_CALLOUT_TERMINATING = (0x00000003 | FWP_ACTION_FLAG_CALLOUT | FWP_ACTION_FLAG_TERMINATING),

            /// <summary>
            /// The filter will invoke the callouts during a match, but will not terminate 
            /// the search. Therefore, BFE will not terminate the filtering engine's search 
            /// unless the callout has asserted that it wants to terminate the search.
            /// </summary>
            FWP_ACTION_CALLOUT_INSPECTION = (0x00000004 | FWP_ACTION_FLAG_CALLOUT | FWP_ACTION_FLAG_NON_TERMINATING),

            /// <summary>
            /// The callout will make the ultimate decision.
            /// </summary>
            FWP_ACTION_CALLOUT_UNKNOWN = (0x00000005 | FWP_ACTION_FLAG_CALLOUT),

            /// <summary>
            /// The filter will continue the matching operation if it is determined that 
            /// this filter is applicable. The continue action only applies in arbitration mode.
            /// </summary>
            FWP_ACTION_CONTINUE = (0x00000006 | FWP_ACTION_FLAG_NON_TERMINATING),

            /// <summary>
            /// For self-documentation, and to be mirror image of FWP_ACTION_CONTINUE.
            /// </summary>
            FWP_ACTION_NONE = 0x00000007,

            /// <summary>
            /// For self-documentation, and to be able to check availability of extended 
            /// Wfp Action types (Vista+).
            /// </summary>
            FWP_ACTION_NONE_NO_MATCH = 0x00000008,

            /// <summary>
            /// The bit indexed at the FWPS_CLASSIFY_IN data's bitmapIndex, gets set during 
            /// bitmap arbitration processing.
            /// </summary>
            FWP_ACTION_BITMAP_INDEX_SET = 0x00000009
        }

        [Flags]
        public enum FwpActionType : uint
        {
            MaskAll = 0xFFFFFFFF,
            /// <summary>
            /// This is an indicator of whether a terminating action was specified in the filter or not.
            /// </summary>
            FWP_ACTION_FLAG_TERMINATING = 0x00001000,

            /// <summary>
            /// This is an indicator of whether a non-terminating action was specified in the filter or not.
            /// </summary>
            FWP_ACTION_FLAG_NON_TERMINATING = 0x00002000,

            /// <summary>
            /// This is an indicator of whether a callout action was specified in the filter or not.
            /// </summary>
            FWP_ACTION_FLAG_CALLOUT = 0x00004000,

            /// <summary>
            /// The filter will terminate the search if a match is found and block the traffic.
            /// </summary>
            FWP_ACTION_BLOCK = (0x00000001 | FWP_ACTION_FLAG_TERMINATING),

            /// <summary>
            /// The filter will terminate the search if a match is found and allow the traffic.
            /// </summary>
            FWP_ACTION_PERMIT = (0x00000002 | FWP_ACTION_FLAG_TERMINATING),

            /// <summary>
            /// The filter will terminate the search if a match is found and allow the traffic. 
            /// BFE will invoke the callouts first to make the ultimate decision.
            /// </summary>
            FWP_ACTION_CALLOUT_TERMINATING = (0x00000003 | FWP_ACTION_FLAG_CALLOUT | FWP_ACTION_FLAG_TERMINATING),

            /// <summary>
            /// The filter will invoke the callouts during a match, but will not terminate 
            /// the search. Therefore, BFE will not terminate the filtering engine's search 
            /// unless the callout has asserted that it wants to terminate the search.
            /// </summary>
            FWP_ACTION_CALLOUT_INSPECTION = (0x00000004 | FWP_ACTION_FLAG_CALLOUT | FWP_ACTION_FLAG_NON_TERMINATING),

            /// <summary>
            /// The callout will make the ultimate decision.
            /// </summary>
            FWP_ACTION_CALLOUT_UNKNOWN = (0x00000005 | FWP_ACTION_FLAG_CALLOUT),

            /// <summary>
            /// The filter will continue the matching operation if it is determined that 
            /// this filter is applicable. The continue action only applies in arbitration mode.
            /// </summary>
            FWP_ACTION_CONTINUE = (0x00000006 | FWP_ACTION_FLAG_NON_TERMINATING),

            /// <summary>
            /// For self-documentation, and to be mirror image of FWP_ACTION_CONTINUE.
            /// </summary>
            FWP_ACTION_NONE = 0x00000007,

            /// <summary>
            /// For self-documentation, and to be able to check availability of extended 
            /// Wfp Action types (Vista+).
            /// </summary>
            FWP_ACTION_NONE_NO_MATCH = 0x00000008,

            /// <summary>
            /// The bit indexed at the FWPS_CLASSIFY_IN data's bitmapIndex, gets set during 
            /// bitmap arbitration processing.
            /// </summary>
            FWP_ACTION_BITMAP_INDEX_SET = 0x00000009
        }

        [UnmanagedFunctionPointer(CallingConvention.Winapi, CharSet = CharSet.Unicode, SetLastError = true)]
        public delegate void FWPM_FILTER_CHANGE_CALLBACK0(
            IntPtr context,
            ref FwpmFilterChange0 change);

        /// <summary>
        /// Enumeration for different types of Fwp data types.
        /// </summary>
        public enum FwpDataType : uint
        {
            /// <summary>
            /// FWP_VALUE0 - This type is reserved, and should not be used.
            /// </summary>
            FWP_EMPTY = 0,
            /// <summary>
            /// FWP_VALUE0 - byte.
            /// </summary>
            FWP_UINT8 = 1,
            /// <summary>
            /// FWP_VALUE0 - ushort.
            /// </summary>
            FWP_UINT16,
            /// <summary>
            /// FWP_VALUE0 - uint.
            /// </summary>
            FWP_UINT32,
            /// <summary>
            /// FWP_VALUE0 - uint0*.
            /// </summary>
            FWP_UINT64,
            /// <summary>
            /// FWP_VALUE0 - sbyte.
            /// </summary>
            FWP_INT8,
            /// <summary>
            /// FWP_VALUE0 - short.
            /// </summary>
            FWP_INT16,
            /// <summary>
            /// FWP_VALUE0 - int.
            /// </summary>
            FWP_INT32,
            /// <summary>
            /// FWP_VALUE0 - int0*.
            /// </summary>
            FWP_INT64,
            /// <summary>
            /// FWP_VALUE0 - float.
            /// </summary>
            FWP_FLOAT,
            /// <summary>
            /// FWP_VALUE0 - double*.
            /// </summary>
            FWP_DOUBLE,
            /// <summary>
            /// FWP_VALUE0 - FWP_BYTE_ARRAY16*.
            /// </summary>
            FWP_BYTE_ARRAY16_TYPE,
            /// <summary>
            /// FWP_VALUE0 - FWP_BYTE_ARRAY*.
            /// </summary>
            FWP_BYTE_BLOB_TYPE,
            /// <summary>
            /// FWP_VALUE0 - SID*.
            /// </summary>
            FWP_SID,
            /// <summary>
            /// FWP_VALUE0 - FWP_BYTE_ARRAY*.
            /// </summary>
            FWP_SECURITY_DESCRIPTOR_TYPE,
            /// <summary>
            /// FWP_VALUE0 - FWP_TOKEN_INFORMATION*.
            /// </summary>
            FWP_TOKEN_INFORMATION_TYPE,
            /// <summary>
            /// FWP_VALUE0 - FWP_BYTE_BLOB*.
            /// </summary>
            FWP_TOKEN_ACCESS_INFORMATION_TYPE,
            /// <summary>
            /// FWP_VALUE0 - wchar_t*.
            /// </summary>
            FWP_UNICODE_STRING_TYPE,
            /// <summary>
            /// FWP_VALUE0 - FWP_BYTE_ARRAY6*.
            /// </summary>
            FWP_BYTE_ARRAY6_TYPE,
            /// <summary>
            /// FWP_VALUE0 - FWP_BITMAP_INDEX_VALUE*.
            /// </summary>
            FWP_BITMAP_INDEX_TYPE,
            /// <summary>
            /// FWP_VALUE0 - FWP_BITMAP_ARRAY64*.
            /// </summary>
            FWP_BITMAP_ARRAY64_TYPE,
            /// <summary>
            /// Should be last in the group.
            /// </summary>
            FWP_SINGLE_DATA_TYPE_MAX = 0xff,

            /*
             * Array and Range types have distinct types to efficiently
             * represent the address and port tuples.
             */
            /// <summary>
            /// FWP_VALUE0 - FWP_V4_ADDR_AND_MASK*.
            /// </summary>
            FWP_V4_ADDR_MASK = (FWP_SINGLE_DATA_TYPE_MAX + 1),
            /// <summary>
            /// FWP_VALUE0 - FWP_V6_ADDR_AND_MASK*.
            /// </summary>
            FWP_V6_ADDR_MASK,
            /// <summary>
            /// FWP_VALUE0 - FWP_RANGE*.
            /// </summary>
            FWP_RANGE_TYPE,
            /// <summary>
            /// Should be last in the group.
            /// </summary>
            FWP_DATA_TYPE_MAX,
        }

        public enum FwpFilterEnumType : uint
        {
            FWP_FILTER_ENUM_FULLY_CONTAINED = 0, //Gets filter fully contained within the enumerated FWPM_FILTER_CONDITION0.
            FWP_FILTER_ENUM_OVERLAPPING = 1, //Gets filter overlapping enumerated FWPM_FILTER_CONDITION0.
            FWP_FILTER_ENUM_TYPE_MAX = 2
        }

        [Flags]
        public enum FwpFilterEnumFlag : uint
        {
            // Returns the terminating filter which is best matched for the condition.
            FWP_FILTER_ENUM_FLAG_BEST_TERMINATING_MATCH = 0x00000001,

            // Returns the enumerated filter sorted by weight.
            FWP_FILTER_ENUM_FLAG_SORTED = 0x00000002,

            // Gets filters which can be added/deleted during boot.
            FWP_FILTER_ENUM_FLAG_BOOTTIME_ONLY = 0x00000004,

            // Gets filters which can be added/deleted during boot and after boot.
            FWP_FILTER_ENUM_FLAG_INCLUDE_BOOTTIME = 0x00000008,

            // Gets disabled filters as well.
            FWP_FILTER_ENUM_FLAG_INCLUDE_DISABLED = 0x00000010,

            // This mask should be used for filter enumeration. Should be updated when new flags are added.
            FWP_FILTER_ENUM_VALID_FLAGS = FWP_FILTER_ENUM_FLAG_BEST_TERMINATING_MATCH |
                FWP_FILTER_ENUM_FLAG_SORTED,
            FWP_FILTER_ENUM_FLAG_RESERVED1 = 0x00020,

            /*
             * Callout Flags.
             */
            FWP_CALLOUT_FLAG_CONDITIONAL_ON_FLOW = 0x00000001,

            FWP_CALLOUT_FLAG_ALLOW_OFFLOAD = 0x00000002,

            FWP_CALLOUT_FLAG_ENABLE_COMMIT_ADD_NOTIFY = 0x00000004,

            FWP_CALLOUT_FLAG_ALLOW_MID_STREAM_INSPECTION = 0x00000008,

            FWP_CALLOUT_FLAG_ALLOW_RECLASSIFY = 0x00000010,

            FWP_CALLOUT_FLAG_RESERVED1 = 0x00000020,

            FWP_CALLOUT_FLAG_ALLOW_RSC = 0x00000040,

            FWP_CALLOUT_FLAG_ALLOW_L2_BATCH_CLASSIFY = 0x00000080
        } // FWP_FILTER_ENUM_FLAGS, FWP_CALLOUT_FLAGS

        /// <summary>
        /// Enumeration for different types of match conditions.
        /// </summary>
        public enum FwpMatchType : uint
        {
            /// <summary>
            /// val0 = field-val.
            /// </summary>
            FWP_MATCH_EQUAL = 0,
            /// <summary>
            /// val0 &lt; field-val.
            /// </summary>
            FWP_MATCH_GREATER,
            /// <summary>
            /// val0 &gt; field-val.
            /// </summary>
            FWP_MATCH_LESS,
            /// <summary>
            /// val0 &lt;= field-val.
            /// </summary>
            FWP_MATCH_GREATER_OR_EQUAL,
            /// <summary>
            /// val0 &gt;= field-val.
            /// </summary>
            FWP_MATCH_LESS_OR_EQUAL,
            /// <summary>
            /// gt0 &lt; field-val &lt; gt1 (gt0, gt1, field-val all have the integer type).
            /// </summary>
            FWP_MATCH_RANGE,
            /// <summary>
            /// field-val = 0xA1; val0= 0x01.
            /// </summary>
            FWP_MATCH_FLAGS_ALL_SET,
            /// <summary>
            /// field-val = 0xA1; val0= 0x02, 0x20 or 0x80.
            /// </summary>
            FWP_MATCH_FLAGS_ANY_SET,
            /// <summary>
            /// field-val = 0xA1; val0= 0x02, 0x0C or 0x40.
            /// </summary>
            FWP_MATCH_FLAGS_NONE_SET,
            /// <summary>
            /// val0 = field-val (IGNORE CASE)
            /// </summary>
            FWP_MATCH_EQUAL_CASE_INSENSITIVE,
            /// <summary>
            /// val0 != field-val.
            /// </summary>
            FWP_MATCH_NOT_EQUAL,
            /// <summary>
            /// val0 is a proper prefix of field-val.
            /// </summary>
            FWP_MATCH_PREFIX,
            /// <summary>
            /// val0 is not a prefix of field-val.
            /// </summary>
            FWP_MATCH_NOT_PREFIX,
            /// <summary>
            /// Should be last in the group.
            /// </summary>
            FWP_MATCH_TYPE_MAX,
        }

        /// <summary>
        /// FWPM_CHANGE_TYPE is carried by callback FWPM_FILTER_CHANGE_CALLBACK0. 
        /// It represents the change done to related entries.
        /// </summary>
        public enum FwpmChangeType : uint
        {
            FWPM_CHANGE_ADD = 1,
            FWPM_CHANGE_DELETE,
            FWPM_CHANGE_TYPE_MAX
        }

        /// <summary>
        /// The FWPM_PROVIDER_CONTEXT_TYPE enumeration type defines values that specify 
        /// the type of provider context.
        /// </summary>
        public enum FwpmProviderContextType : int
        {
            FWPM_IPSEC_KEYING_CONTEXT = 0,
            FWPM_IPSEC_IKE_QM_TRANSPORT_CONTEXT = 1,
            FWPM_IPSEC_IKE_QM_TUNNEL_CONTEXT = 2,
            FWPM_IPSEC_AUTHIP_QM_TRANSPORT_CONTEXT = 3,
            FWPM_IPSEC_AUTHIP_QM_TUNNEL_CONTEXT = 4,
            FWPM_IPSEC_IKE_MM_CONTEXT = 5,
            FWPM_IPSEC_AUTHIP_MM_CONTEXT = 6,
            FWPM_CLASSIFY_OPTIONS_CONTEXT = 7,
            FWPM_GENERAL_CONTEXT = 8,
            FWPM_IPSEC_IKEV2_QM_TUNNEL_CONTEXT = 9,
            FWPM_IPSEC_IKEV2_MM_CONTEXT = 10,
            FWPM_IPSEC_DOSP_CONTEXT = 11,
            FWPM_IPSEC_IKEV2_QM_TRANSPORT_CONTEXT = 12,
            FWPM_PROVIDER_CONTEXT_TYPE_MAX = 13
        }
        #endregion

        #region Structures
        [StructLayout(LayoutKind.Sequential)]
        public struct FwpmFilterChange0
        {
            /// <summary>
            /// The change done to the FWPM_FILTER0 entry.
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            private FwpmChangeType changeType;

            /// <summary>
            /// Of FWPM_FILTER0 entry that has changed.
            /// </summary>
            private NativeGuid filterKey;

            /// <summary>
            /// Of FWPM_FILTER0 entry.
            /// </summary>
            [MarshalAs(UnmanagedType.U8)]
            private UInt64 filterId;

            public static FwpmFilterChange0 Empty
            {
                get
                {
                    return new FwpmFilterChange0
                    {
                        ChangeType = FwpmChangeType.FWPM_CHANGE_ADD,
                        filterKey = NativeGuid.Empty,
                        filterId = 0
                    };
                }
            }

            /// <summary>
            /// The change done to the FWPM_FILTER0 entry.
            /// </summary>
            public FwpmChangeType ChangeType
            {
                get { return changeType; }

                set { changeType = value; }
            }

            /// <summary>
            /// Of FWPM_FILTER0 entry that has changed.
            /// </summary>
            public NativeGuid FilterKey
            {
                get { return filterKey; }
                set { filterKey = value; }
            }

            /// <summary>
            /// Of FWPM_FILTER0 entry.
            /// </summary>
            public UInt64 FilterId
            {
                get { return filterId; }
                set { filterId = value; }
            }
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct FwpmFilterEnumTemplate0
        {
            /// <summary>
            /// Provider that owns the filters.
            /// </summary>
            private IntPtr providerKey;

            /// <summary>
            /// L2/L3/L4 layers.
            /// </summary>
            private NativeGuid layerKey;

            [MarshalAs(UnmanagedType.U4)]
            private uint enumType;

            [MarshalAs(UnmanagedType.U4)]
            private uint flags;

            /// <summary>
            /// Provider context associated with the filters.
            /// </summary>
            private IntPtr providerContextTemplate;

            /// <summary>
            /// The count of conditions.
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            private uint numFilterConditions;

            /// <summary>
            /// Condition is a mean to match the packet. If the packet matches all the 
            /// conditions in this array, the action will be invoked.
            /// </summary>
            private IntPtr filterCondition;

            [MarshalAs(UnmanagedType.U4)]
            private uint actionMask;

            /// <summary>
            /// Indicates sublayers bound to the specified callout.
            /// </summary>
            private IntPtr calloutKey;

            public static FwpmFilterEnumTemplate0 Empty
            {
                get
                {
                    return new FwpmFilterEnumTemplate0
                    {
                        providerKey = IntPtr.Zero,
                        LayerKey = NativeGuid.Empty,
                        enumType = 0,
                        flags = 0,
                        providerContextTemplate = IntPtr.Zero,
                        numFilterConditions = 0,
                        filterCondition = IntPtr.Zero,
                        actionMask = 0,
                        calloutKey = IntPtr.Zero
                    };
                }
            }

            /// <summary>
            /// Provider that owns the filters.
            /// </summary>
            public IntPtr ProviderKey
            {
                get { return providerKey; }
                set { providerKey = value; }
            }

            /// <summary>
            /// L2/L3/L4 layers.
            /// </summary>
            public NativeGuid LayerKey
            {
                get { return layerKey; }
                set { layerKey = value; }
            }

            /// <summary>
            /// Enumeration type.
            /// </summary>
            public uint EnumType
            {
                get { return enumType; }
                set { enumType = value; }
            }

            /// <summary>
            /// Behavioral flags.
            /// </summary>
            public uint Flags
            {
                get { return flags; }
                set { flags = value; }
            }

            /// <summary>
            /// Provider context associated with the filters.
            /// </summary>
            public IntPtr ProviderContextTemplate
            {
                get { return providerContextTemplate; }
                set { providerContextTemplate = value; }
            }

            /// <summary>
            /// The count of conditions.
            /// </summary>
            public uint NumFilterConditions
            {
                get { return numFilterConditions; }
                set { numFilterConditions = value; }
            }

            /// <summary>
            /// Condition is a mean to match the packet. If the packet matches all 
            /// the conditions in this array, the action will be invoked.
            /// </summary>
            public IntPtr FilterCondition
            {
                get { return filterCondition; }
                set { filterCondition = value; }
            }

            /// <summary>
            /// Indicates the action type specified by the caller. Filter engine will 
            /// match the filter if and only if the action mask specified in the filter 
            /// 'bitwise and' with the action type specified is appropriate.
            /// </summary>
            public uint ActionMask
            {
                get { return actionMask; }
                set { actionMask = value; }
            }

            /// <summary>
            /// Indicates sublayers bound to the specified callout.
            /// </summary>
            public IntPtr CalloutKey
            {
                get { return calloutKey; }
                set { calloutKey = value; }
            }
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct FwpmFilterSubscription0
        {
            /// <summary>
            /// WPM_FILTER_SUBSCRIPTION0 - Template for a filter to FWPM_FILTER_CHANGE0.
            /// </summary>
            private IntPtr enumTemplate;

            /// <summary>
            /// Options flags.
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            private uint flags;

            /// <summary>
            /// All subscriptions associated with a session will be automatically 
            /// unsubscribed when the session ends. Clients can subscribe by simply 
            /// setting the sessionKey to zero.
            /// </summary>
            private NativeGuid sessionKey;

            public static FwpmFilterSubscription0 Empty
            {
                get
                {
                    return new FwpmFilterSubscription0
                    {
                        enumTemplate = IntPtr.Zero,
                        flags = 0,
                        sessionKey = NativeGuid.Empty
                    };
                }
            }

            /// <summary>
            /// WPM_FILTER_SUBSCRIPTION0 - Template for a filter to FWPM_FILTER_CHANGE0.
            /// </summary>
            public IntPtr EnumTemplate
            {
                get { return enumTemplate; }
                set { enumTemplate = value; }
            }

            /// <summary>
            /// Options flags.
            /// </summary>
            public uint Flags
            {
                get { return flags; }
                set { flags = value; }
            }

            /// <summary>
            /// Session key. All subscriptions associated with a session will be 
            /// automatically unsubscribed when the session ends. Clients can subscribe 
            /// by simply setting the sessionKey to zero.
            /// </summary>
            public NativeGuid SessionKey
            {
                get { return sessionKey; }
                set { sessionKey = value; }
            }
        }
        [StructLayout(LayoutKind.Sequential)]
        public struct FwpmDisplayData0
        {
            /// <summary>
            /// UNICODE name.
            /// </summary>
            private IntPtr name;

            /// <summary>
            /// UNICODE description.
            /// </summary>
            private IntPtr description;

            public static FwpmDisplayData0 Empty
            {
                get
                {
                    return new FwpmDisplayData0
                    {
                        name = IntPtr.Zero,
                        Description = IntPtr.Zero
                    };
                }
            }

            /// <summary>
            /// UNICODE name.
            /// </summary>
            public IntPtr Name
            {
                get { return name; }
                set { name = value; }
            }

            /// <summary>
            /// UNICODE description.
            /// </summary>
            public IntPtr Description
            {
                get { return description; }
                set { description = value; }
            }
        }

        /// <summary>
        /// A simple blob structure.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct FwpByteBlob
        {
            /// <summary>
            /// Size of the data pointed to by the data pointer.
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            private uint size;

            /// <summary>
            /// Pointer to the buffer that contains the data.
            /// </summary>
            private IntPtr data;

            public static FwpByteBlob Empty
            {
                get
                {
                    return new FwpByteBlob
                    {
                        size = 0,
                        data = IntPtr.Zero
                    };
                }
            }

            /// <summary>
            /// Size of the data pointed to by the data pointer.
            /// </summary>
            public uint Size
            {
                get { return size; }
                set { size = value; }
            }

            /// <summary>
            /// Pointer to the buffer that contains the data.
            /// </summary>
            public IntPtr Data
            {
                get { return data; }
                set { data = value; }
            }
        }

        /// <summary>
        /// A fixed 16 byte blob structure.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct FwpByteArray16
        {
            /// <summary>
            /// array to hold data.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16, ArraySubType = UnmanagedType.U1)]
            private byte[] byteArray16;

            public static FwpByteArray16 Empty
            {
                get
                {
                    return new FwpByteArray16
                    {
                        ByteArray16 = new byte[0]
                    };
                }
            }

            /// <summary>
            /// array to hold data.
            /// </summary>
            public byte[] ByteArray16
            {
                get
                {
                    return this.byteArray16;
                }
                set
                {
                    this.byteArray16 = InteropHelper.GetFixedLengthBuffer<byte>(value, 16);
                }
            }
        }

        /// <summary>
        /// This structure contains token security access rights and attributes to 
        /// evaluate against the given security descriptor.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct FwpTokenInformation
        {
            /// <summary>
            /// Count of SIDs.
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            private uint sidCount;

            /// <summary>
            /// Pointer to the array of sids.
            /// </summary>
            private IntPtr sids;

            /// <summary>
            /// Count of restricted SIDs.
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            private uint restrictedSidCount;

            /// <summary>
            /// Pointer to the array of restricted sids.
            /// </summary>
            private IntPtr restrictedSids;

            public static FwpTokenInformation Empty
            {
                get
                {
                    return new FwpTokenInformation
                    {
                        SidCount = 0,
                        Sids = IntPtr.Zero,
                        RestrictedSidCount = 0,
                        RestrictedSids = IntPtr.Zero
                    };
                }
            }

            /// <summary>
            /// Count of SIDs.
            /// </summary>
            public uint SidCount
            {
                get { return sidCount; }
                set { sidCount = value; }
            }

            /// <summary>
            /// Pointer to the array of sids.
            /// </summary>
            public IntPtr Sids
            {
                get { return sids; }
                set { sids = value; }
            }

            /// <summary>
            /// Count of restricted SIDs.
            /// </summary>
            public uint RestrictedSidCount
            {
                get { return restrictedSidCount; }
                set { restrictedSidCount = value; }
            }

            /// <summary>
            /// Pointer to the array of restricted sids.
            /// </summary>
            public IntPtr RestrictedSids
            {
                get { return restrictedSids; }
                set { restrictedSids = value; }
            }
        }

        /// <summary>
        /// A six byte blob structure.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct FwpByteArray6
        {
            /// <summary>
            /// Array to hold data. 
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6, ArraySubType = UnmanagedType.U1)]
            private byte[] byteArray6;

            public static FwpByteArray6 Empty
            {
                get
                {
                    return new FwpByteArray6
                    {
                        ByteArray6 = new byte[0]
                    };
                }
            }

            /// <summary>
            ///  array to hold data.
            /// </summary>
            public byte[] ByteArray6
            {
                get
                {
                    return this.byteArray6;
                }
                set
                {
                    this.byteArray6 = InteropHelper.GetFixedLengthBuffer<byte>(value, 6);
                }
            }
        }

        /// <summary>
        /// Bitmap array 64 - Enumerated bitmap value (64 uint bits).
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct FwpBitmapArray64
        {
            /// <summary>
            /// array of bits.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8, ArraySubType = UnmanagedType.U1)]
            private byte[] bitmapArray64;

            public static FwpBitmapArray64 Empty
            {
                get
                {
                    return new FwpBitmapArray64
                    {
                        BitmapArray64 = new byte[0]
                    };
                }
            }

            /// <summary>
            /// array of bits.
            /// </summary>
            public byte[] BitmapArray64
            {
                get
                {
                    return this.bitmapArray64;
                }
                set
                {
                    this.bitmapArray64 = InteropHelper.GetFixedLengthBuffer<byte>(value, 8);
                }
            }
        }

        /// <summary>
        /// For FWPM_FILTER0.rawContext, FWPM_PROVIDER_CONTEXT0.dataBuffer and FWPS_INCOMING_METADATA_VALUES0 fields.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        public struct FwpmFilter0Context
        {
            [FieldOffset(0)]
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16, ArraySubType = UnmanagedType.U1)]
            private byte[] content;

            public static FwpmFilter0Context Empty
            {
                get
                {
                    return new FwpmFilter0Context
                    {
                        Content = new byte[0]
                    };
                }
            }

            public byte[] Content
            {
                get
                {
                    return this.content;
                }
                set
                {
                    this.content = InteropHelper.GetFixedLengthBuffer<byte>(value, 16);
                }
            }
        }

        /// <summary>
        /// For FWPM_FILTER0.weight and FWPM_FILTER0.effectiveWeight fields.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        public struct FwpValue0Content
        {
            [FieldOffset(0)]
            [MarshalAs(UnmanagedType.U1)]
            private byte uint8;

            [FieldOffset(0)]
            [MarshalAs(UnmanagedType.U2)]
            private UInt16 uint16;

            [FieldOffset(0)]
            [MarshalAs(UnmanagedType.U4)]
            private UInt32 uint32;

            [FieldOffset(0)]
            private IntPtr uint64; // UInt64* pUint64 field is a pointer to a UInt64 data.
            // UInt64 cannot be marshaled for the structure. So we had to 
            // change the type to be IntPtr, and we will use 
            // Marshal.ReadInt64 to get the real data.

            [FieldOffset(0)]
            [MarshalAs(UnmanagedType.I1)]
            private sbyte int8;

            [FieldOffset(0)]
            [MarshalAs(UnmanagedType.I2)]
            private Int16 int16;

            [FieldOffset(0)]
            [MarshalAs(UnmanagedType.I4)]
            private Int32 int32;

            [FieldOffset(0)]
            private IntPtr int64; // Int64* int64 field is a pointer to a Int64 data.
            // Int64 cannot be marshaled for the structure. So we had to 
            // change the type to be IntPtr, and we will use 
            // Marshal.ReadInt64 to get the real data.

            [FieldOffset(0)]
            [MarshalAs(UnmanagedType.R4)]
            private float float32;

            [FieldOffset(0)]
            private IntPtr double64; // double* double64 field is a pointer to a Double data. 
            // double cannot be marshaled for the structure. So we had to 
            // change the type to be IntPtr, and we will use 
            // Marshal.ReadInt64 to get the real data.

            /// <summary>
            /// Data.
            /// </summary>
            [FieldOffset(0)]
            private IntPtr byteArray16;

            [FieldOffset(0)]
            private IntPtr byteBlob;

            [FieldOffset(0)]
            private IntPtr sid;

            [FieldOffset(0)]
            private IntPtr sd;

            [FieldOffset(0)]
            private IntPtr tokenInformation;

            [FieldOffset(0)]
            private IntPtr tokenAccessInformation;

            [FieldOffset(0)]
            private IntPtr unicodeString;

            [FieldOffset(0)]
            private IntPtr byteArray6;

            [FieldOffset(0)]
            private IntPtr bitmapArray64;

            public static FwpValue0Content Empty
            {
                get
                {
                    return new FwpValue0Content
                    {
                        uint8 = 0,
                        uint16 = 0,
                        uint32 = 0,
                        uint64 = IntPtr.Zero,
                        int8 = 0,
                        int16 = 0,
                        int32 = 0,
                        int64 = IntPtr.Zero,
                        float32 = 0f,
                        double64 = IntPtr.Zero,
                        byteArray16 = IntPtr.Zero,
                        byteBlob = IntPtr.Zero,
                        sid = IntPtr.Zero,
                        sd = IntPtr.Zero,
                        tokenInformation = IntPtr.Zero,
                        tokenAccessInformation = IntPtr.Zero,
                        unicodeString = IntPtr.Zero,
                        byteArray6 = IntPtr.Zero,
                        bitmapArray64 = IntPtr.Zero
                    };
                }
            }

            public byte Uint8
            {
                get { return uint8; }
                set { uint8 = value; }
            }

            public UInt16 Uint16
            {
                get { return uint16; }
                set { uint16 = value; }
            }

            public UInt32 Uint32
            {
                get { return uint32; }
                set { uint32 = value; }
            }

            /// <summary>
            /// For FWPM_FILTER0.weight and FWPM_FILTER0.effectiveWeight fields.
            /// UInt64 cannot be marshaled for the structure. So we have to change the type 
            /// to be IntPtr, and we will use Marshal.ReadInt64 to get the real data.
            /// </summary>
            public IntPtr Uint64
            {
                get { return uint64; }
                set { uint64 = value; }
            }

            public sbyte Int8
            {
                get { return int8; }
                set { int8 = value; }
            }

            public Int16 Int16
            {
                get { return int16; }
                set { int16 = value; }
            }

            public Int32 Int32
            {
                get { return int32; }
                set { int32 = value; }
            }

            /// <summary>
            /// For FWPM_FILTER0.weight and FWPM_FILTER0.effectiveWeight fields.
            /// Int64 cannot be marshaled for the structure. So we have to change the type 
            /// to be IntPtr, and we will use Marshal.ReadInt64 to get the real data.
            /// </summary>
            public IntPtr Int64
            {
                get { return int64; }
                set { int64 = value; }
            }

            public float Float32
            {
                get { return float32; }
                set { float32 = value; }
            }

            /// <summary>
            /// For FWPM_FILTER0.weight and FWPM_FILTER0.effectiveWeight fields.
            /// double cannot be marshaled for the structure. So we have to change the type 
            /// to be IntPtr, and we will use Marshal.ReadInt64 to get the real data.
            /// </summary>
            public IntPtr Double64
            {
                get { return double64; }
                set { double64 = value; }
            }

            /// <summary>
            /// byteArray16.
            /// </summary>
            public IntPtr ByteArray16
            {
                get { return this.byteArray16; }
                set { this.byteArray16 = value; }
            }

            public IntPtr ByteBlob
            {
                get { return byteBlob; }
                set { byteBlob = value; }
            }

            public IntPtr Sid
            {
                get { return sid; }
                set { sid = value; }
            }

            public IntPtr Sd
            {
                get { return sd; }
                set { sd = value; }
            }

            public IntPtr TokenInformation
            {
                get { return tokenInformation; }
                set { tokenInformation = value; }
            }

            public IntPtr TokenAccessInformation
            {
                get { return tokenAccessInformation; }
                set { tokenAccessInformation = value; }
            }

            public IntPtr UnicodeString
            {
                get { return unicodeString; }
                set { unicodeString = value; }
            }

            public IntPtr ByteArray6
            {
                get { return byteArray6; }
                set { byteArray6 = value; }
            }

            public IntPtr BitmapArray64
            {
                get { return bitmapArray64; }
                set { bitmapArray64 = value; }
            }
        }

        /// <summary>
        /// For FWPM_FILTER0.weight and FWPM_FILTER0.effectiveWeight fields.
        /// </summary>
        public struct FwpValue0
        {
            /// <summary>
            /// Enumerated type for the data in value0 union.
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            private uint type;

            /// <summary>
            /// A union of all data types. The type field indicates what type of 
            /// data is being passed.
            /// </summary>
            private FwpValue0Content content;

            public static FwpValue0 Empty
            {
                get
                {
                    return new FwpValue0
                    {
                        Type = (uint)FwpDataType.FWP_EMPTY,
                        Content = FwpValue0Content.Empty
                    };
                }
            }

            /// <summary>
            /// Enumerated type for the data in value0 union.
            /// </summary>
            public uint Type
            {
                get { return type; }
                set { type = value; }
            }

            /// <summary>
            /// A union of all data types. The type field indicates what type of 
            /// data is being passed.
            /// </summary>
            public FwpValue0Content Content
            {
                get { return content; }
                set { content = value; }
            }
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct FwpV4AddrAndMask
        {
            [MarshalAs(UnmanagedType.U4)]
            private uint addr;

            [MarshalAs(UnmanagedType.U4)]
            private uint mask;

            public static FwpV4AddrAndMask Empty
            {
                get
                {
                    return new FwpV4AddrAndMask
                    {
                        Addr = 0,
                        Mask = 0
                    };
                }
            }

            public uint Addr
            {
                get { return addr; }
                set { addr = value; }
            }

            public uint Mask
            {
                get { return mask; }
                set { mask = value; }
            }
        }


        [StructLayout(LayoutKind.Sequential)]
        public struct FwpRange0
        {
            /// <summary>
            /// Low limit.
            /// </summary>
            private FwpValue0 valueLow;

            /// <summary>
            /// High limit.
            /// </summary>
            private FwpValue0 valueHigh;

            public static FwpRange0 Empty
            {
                get
                {
                    return new FwpRange0
                    {
                        ValueLow = FwpValue0.Empty,
                        ValueHigh = FwpValue0.Empty
                    };
                }
            }

            /// <summary>
            /// Low limit.
            /// </summary>
            public FwpValue0 ValueLow
            {
                get { return valueLow; }
                set { valueLow = value; }
            }

            /// <summary>
            /// High limit.
            /// </summary>
            public FwpValue0 ValueHigh
            {
                get { return valueHigh; }
                set { valueHigh = value; }
            }
        }


        /// <summary>
        /// For self-documenting FWPM_FILTER_CONDITION0.conditionValue.
        /// Doubles if a type equates several FwpValue types. Compound types
        /// (FwpValue structures/aliases) take an extra level of indirection (pointer).
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        public struct FwpConditionValue0Content
        {
            [FieldOffset(0)]
            [MarshalAs(UnmanagedType.U1)]
            private byte uint8;

            [FieldOffset(0)]
            [MarshalAs(UnmanagedType.U2)]
            private UInt16 uint16;

            [FieldOffset(0)]
            [MarshalAs(UnmanagedType.U4)]
            private UInt32 uint32;

            [FieldOffset(0)]
            private IntPtr uint64; // UInt64* pUint64 field is a pointer to a UInt64 data.
            // UInt64 cannot be marshaled for the structure. So we had to 
            // change the type to be IntPtr, and we will use 
            // Marshal.ReadInt64 to get the real data.

            [FieldOffset(0)]
            [MarshalAs(UnmanagedType.I1)]
            private sbyte int8;

            [FieldOffset(0)]
            [MarshalAs(UnmanagedType.I2)]
            private Int16 int16;

            [FieldOffset(0)]
            [MarshalAs(UnmanagedType.I4)]
            private Int32 int32;

            [FieldOffset(0)]
            private IntPtr int64; // Int64* int64 field is a pointer to a Int64 data.
            // Int64 cannot be marshaled for the structure. So we had to 
            // change the type to be IntPtr, and we will use 
            // Marshal.ReadInt64 to get the real data.

            [FieldOffset(0)]
            [MarshalAs(UnmanagedType.R4)]
            private float float32;

            [FieldOffset(0)]
            private IntPtr double64; // double* double64 field is a pointer to a Double data. 
            // double cannot be marshaled for the structure. So we had to 
            // change the type to be IntPtr, and we will use 
            // Marshal.ReadInt64 to get the real data.

            [FieldOffset(0)]
            private IntPtr byteArray16;

            [FieldOffset(0)]
            private IntPtr byteBlob;

            [FieldOffset(0)]
            private IntPtr sid;

            [FieldOffset(0)]
            private IntPtr sd;

            [FieldOffset(0)]
            private IntPtr tokenInformation;

            [FieldOffset(0)]
            private IntPtr tokenAccessInformation;

            [FieldOffset(0)]
            private IntPtr unicodeString;

            [FieldOffset(0)]
            private IntPtr byteArray6;

            [FieldOffset(0)]
            private IntPtr bitmapArray64;

            [FieldOffset(0)]
            private IntPtr v4AddrMask;

            [FieldOffset(0)]
            private IntPtr v6AddrMask;

            [FieldOffset(0)]
            private IntPtr rangeValue;

            public static FwpConditionValue0Content Empty
            {
                get
                {
                    return new FwpConditionValue0Content
                    {
                        Uint8 = 0,
                        Uint16 = 0,
                        Uint32 = 0,
                        Uint64 = IntPtr.Zero,
                        Int8 = 0,
                        Int16 = 0,
                        Int32 = 0,
                        Int64 = IntPtr.Zero,
                        Float32 = 0f,
                        Double64 = IntPtr.Zero,
                        ByteArray16 = IntPtr.Zero,
                        ByteBlob = IntPtr.Zero,
                        Sid = IntPtr.Zero,
                        Sd = IntPtr.Zero,
                        TokenInformation = IntPtr.Zero,
                        TokenAccessInformation = IntPtr.Zero,
                        UnicodeString = IntPtr.Zero,
                        ByteArray6 = IntPtr.Zero,
                        BitmapArray64 = IntPtr.Zero,
                        V4AddrMask = IntPtr.Zero,
                        V6AddrMask = IntPtr.Zero,
                        RangeValue = IntPtr.Zero,
                    };
                }
            }

            public byte Uint8
            {
                get { return uint8; }
                set { uint8 = value; }
            }

            public UInt16 Uint16
            {
                get { return uint16; }
                set { uint16 = value; }
            }

            public UInt32 Uint32
            {
                get { return uint32; }
                set { uint32 = value; }
            }

            /// <summary>
            /// UInt64 cannot be marshaled for the structure. So we have to change the type 
            /// to be IntPtr, and we will use Marshal.ReadInt64 to get the real data.
            /// </summary>
            public IntPtr Uint64
            {
                get { return uint64; }
                set { uint64 = value; }
            }

            public sbyte Int8
            {
                get { return int8; }
                set { int8 = value; }
            }

            public Int16 Int16
            {
                get { return int16; }
                set { int16 = value; }
            }

            public Int32 Int32
            {
                get { return int32; }
                set { int32 = value; }
            }

            /// <summary>
            /// Int64 cannot be marshaled for the structure. So we have to change the type 
            /// to be IntPtr, and we will use Marshal.ReadInt64 to get the real data.
            /// </summary>
            public IntPtr Int64
            {
                get { return int64; }
                set { int64 = value; }
            }

            public float Float32
            {
                get { return float32; }
                set { float32 = value; }
            }

            /// <summary>
            /// double cannot be marshaled for the structure. So we have to change the type 
            /// to be IntPtr, and we will use Marshal.ReadInt64 to get the real data.
            /// </summary>
            public IntPtr Double64
            {
                get { return double64; }
                set { double64 = value; }
            }

            public IntPtr ByteArray16
            {
                get { return byteArray16; }
                set { byteArray16 = value; }
            }

            public IntPtr ByteBlob
            {
                get { return byteBlob; }
                set { byteBlob = value; }
            }

            public IntPtr Sid
            {
                get { return sid; }
                set { sid = value; }
            }

            public IntPtr Sd
            {
                get { return sd; }
                set { sd = value; }
            }

            public IntPtr TokenInformation
            {
                get { return tokenInformation; }
                set { tokenInformation = value; }
            }

            public IntPtr TokenAccessInformation
            {
                get { return tokenAccessInformation; }
                set { tokenAccessInformation = value; }
            }

            public IntPtr UnicodeString
            {
                get { return unicodeString; }
                set { unicodeString = value; }
            }

            public IntPtr ByteArray6
            {
                get { return byteArray6; }
                set { byteArray6 = value; }
            }

            public IntPtr BitmapArray64
            {
                get { return bitmapArray64; }
                set { bitmapArray64 = value; }
            }

            /// <summary>
            /// UInt64 cannot be marshaled for the structure. So we have to change the type 
            /// to be IntPtr, and we will use Marshal.ReadInt32 to get the real data.
            /// </summary>
            public IntPtr V4AddrMask
            {
                get { return v4AddrMask; }
                set { v4AddrMask = value; }
            }

            /// <summary>
            /// UInt64 cannot be marshaled for the structure. So we have to change the type 
            /// to be IntPtr, and we will use Marshal.ReadInt64 to get the real data.
            /// </summary>
            public IntPtr V6AddrMask
            {
                get { return v6AddrMask; }
                set { v6AddrMask = value; }
            }

            public IntPtr RangeValue
            {
                get { return rangeValue; }
                set { rangeValue = value; }
            }
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct FwpmConditionValue0
        {
            /// <summary>
            /// Enumerated type for the data in value0 union.
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            private uint type;

            /// <summary>
            /// A union of all data types. The type field indicates what type of 
            /// data is being passed.
            /// </summary>
            private FwpConditionValue0Content content;

            public static FwpmConditionValue0 Empty
            {
                get
                {
                    return new FwpmConditionValue0
                    {
                        Type = (uint)FwpDataType.FWP_EMPTY,
                        Content = FwpConditionValue0Content.Empty
                    };
                }
            }

            /// <summary>
            /// Enumerated type for the data in value0 union.
            /// </summary>
            public uint Type
            {
                get { return type; }
                set { type = value; }
            }

            /// <summary>
            /// A union of all data types. The type field indicates what type of 
            /// data is being passed.
            /// </summary>
            public FwpConditionValue0Content Content
            {
                get { return content; }
                set { content = value; }
            }
        }

        /// <summary>
        /// 16 byte array is assigned by the Filter provider.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        public struct FwpmAction0Content
        {
            [FieldOffset(0)]
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16, ArraySubType = UnmanagedType.U1)]
            private byte[] content;

            public static FwpmAction0Content Empty
            {
                get
                {
                    return new FwpmAction0Content
                    {
                        Content = new byte[0]
                    };
                }
            }

            /// <summary>
            /// 16 byte array is assigned by the Filter provider.
            /// </summary>
            public byte[] Content
            {
                get
                {
                    return content;
                }
                set
                {
                    content = InteropHelper.GetFixedLengthBuffer<byte>(value, 16);
                }
            }
        }

        /// <summary>
        /// For FWPM_FILTER0.action field.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct FwpmAction0
        {
            [MarshalAs(UnmanagedType.U4)]
            private uint type;

            private FwpmAction0Content content;

            public static FwpmAction0 Empty
            {
                get
                {
                    return new FwpmAction0
                    {
                        Type = 0,
                        Content = FwpmAction0Content.Empty
                    };
                }
            }

            /// <summary>
            /// Implicit auto-conversion for enum.
            /// </summary>
            public uint Type
            {
                get { return type; }
                set { type = value; }
            }

            /// <summary>
            /// 16 byte array is assigned by the Filter provider.
            /// </summary>
            public FwpmAction0Content Content
            {
                get { return content; }
                set { content = value; }
            }
        }

        /// <summary>
        /// The FWPM_PROVIDER_CONTEXT_ENUM_TEMPLATE0 structure defines a provider 
        /// context enum template. The template is used to enumerate provider contexts 
        /// of the specified type. In addition, the enumeration can be restricted to 
        /// provider contexts that have been associated with a set of filters owned 
        /// by the specified provider object.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct FwpmProviderContextEnumTemplate0
        {
            /// <summary>
            /// If non-NULL, restrict enumeration to provider contexts associated with 
            /// filters owned by the specified provider.
            /// </summary>
            private IntPtr providerKey;

            /// <summary>
            /// Provider context type to enumerate.
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            private uint providerContextType;

            public static FwpmProviderContextEnumTemplate0 Empty
            {
                get
                {
                    return new FwpmProviderContextEnumTemplate0
                    {
                        ProviderKey = IntPtr.Zero,
                        ProviderContextType = 0
                    };
                }
            }

            /// <summary>
            /// If non-NULL, restrict enumeration to provider contexts associated with 
            /// filters owned by the specified provider.
            /// </summary>
            public IntPtr ProviderKey
            {
                get { return providerKey; }
                set { providerKey = value; }
            }

            /// <summary>
            /// Provider context type to enumerate.
            /// </summary>
            public uint ProviderContextType
            {
                get { return providerContextType; }
                set { providerContextType = value; }
            }
        }

        /// <summary>
        /// FWPM_FILTER_CONDITION0 - Filter condition is an array of condition.
        /// Each condition specifies a field to filter on and the value to match.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct FwpmFilterCondition0
        {
            private NativeGuid fieldKey;

            [MarshalAs(UnmanagedType.U4)]
            private uint matchType;

            private FwpmConditionValue0 conditionValue;

            public static FwpmFilterCondition0 Empty
            {
                get
                {
                    return new FwpmFilterCondition0
                    {
                        fieldKey = NativeGuid.Empty,
                        matchType = 0,
                        conditionValue = FwpmConditionValue0.Empty
                    };
                }
            }

            public NativeGuid FieldKey
            {
                get { return fieldKey; }
                set { fieldKey = value; }
            }

            public uint MatchType
            {
                get { return matchType; }
                set { matchType = value; }
            }

            public FwpmConditionValue0 ConditionValue
            {
                get { return conditionValue; }
                set { conditionValue = value; }
            }
        }
        /// <summary>
        /// FWPM_FILTER0 - Filter parameters. BFE keeps this structure with 
        /// some default values. These can be overridden by setting specific 
        /// fields in the structure.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct FwpmFilter0
        {
            /// <summary>
            /// Unique identifier for the filter.
            /// </summary>
            private NativeGuid filterKey;

            /// <summary>
            /// Filter display data for user presentation.
            /// </summary>
            private FwpmDisplayData0 displayData;

            /// <summary>
            /// Flags for the filter.
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            private uint flags;

            /// <summary>
            /// Provider associated with the filter.
            /// </summary>
            private IntPtr providerKey;

            /// <summary>
            /// Data Associated with the filter.
            /// </summary>
            private FwpByteBlob providerData;

            /// <summary>
            /// Layer in which the filter is to be installed.
            /// </summary>
            private NativeGuid layerKey;

            /// <summary>
            /// Sub-layer in which the filter is to be installed.
            /// </summary>
            private NativeGuid subLayerKey;

            /// <summary>
            /// Weight of the filter within the sub-layer.
            /// </summary>
            private FwpValue0 weight;

            /// <summary>
            /// Number of Filter conditions.
            /// </summary>
            private uint numFilterConditions;

            /// <summary>
            /// Condition is a mean to match the packet. If the packet matches all 
            /// the conditions in this array, the action will be invoked.
            /// </summary>
            private IntPtr filterCondition;

            // Set this field to FWP_ACTION_BLOCK or FWP_ACTION_PERMIT if the 
            // filter is an ordinary block or permit filter. To specify that a 
            // callout should be invoked, set this field to FWP_ACTION_CALLOUT_TERMINATING,
            // FWP_ACTION_CALLOUT_INSPECTION, or FWP_ACTION_CALLOUT_UNKNOWN as appropriate. 
            // The caller must also set the actionType and mkCalloutKey members of the 
            // FWPM_ACTION0 structure.
            private FwpmAction0 action;

            // Context value for an associated callout, if any.
            // This member is obsolete. Future software should use providerContextKey.
            private FwpmFilter0Context context; // Obsolete.

            /// <summary>
            /// Reserved, must be NULL.
            /// </summary>
            private IntPtr reserved;

            /// <summary>
            /// BFE inserted assigned identifier for runtime lookup.
            /// </summary>
            [MarshalAs(UnmanagedType.U8)]
            private UInt64 filterId;

            /// <summary>
            /// Weight of the filter after canonicalization.
            /// </summary>
            private FwpValue0 effectiveWeight;

            public static FwpmFilter0 Empty
            {
                get
                {
                    return new FwpmFilter0
                    {
                        FilterKey = NativeGuid.Empty,
                        DisplayData = FwpmDisplayData0.Empty,
                        Flags = 0,
                        ProviderKey = IntPtr.Zero,
                        ProviderData = FwpByteBlob.Empty,
                        LayerKey = NativeGuid.Empty,
                        SubLayerKey = NativeGuid.Empty,
                        Weight = FwpValue0.Empty,
                        NumFilterConditions = 0,
                        FilterCondition = IntPtr.Zero,
                        Action = FwpmAction0.Empty,
                        Context = FwpmFilter0Context.Empty,
                        Reserved = IntPtr.Zero,
                        FilterId = 0,
                        EffectiveWeight = FwpValue0.Empty
                    };
                }
            }

            /// <summary>
            /// Unique identifier for the filter.
            /// </summary>
            public NativeGuid FilterKey
            {
                get { return filterKey; }
                set { filterKey = value; }
            }

            /// <summary>
            /// Filter display data for user presentation.
            /// </summary>
            public FwpmDisplayData0 DisplayData
            {
                get { return displayData; }
                set { displayData = value; }
            }

            /// <summary>
            /// Flags for the filter.
            /// </summary>
            public uint Flags
            {
                get { return flags; }
                set { flags = value; }
            }

            /// <summary>
            /// Provider associated with the filter.
            /// </summary>
            public IntPtr ProviderKey
            {
                get { return providerKey; }
                set { providerKey = value; }
            }

            /// <summary>
            /// Data Associated with the filter.
            /// </summary>
            public FwpByteBlob ProviderData
            {
                get { return providerData; }
                set { providerData = value; }
            }

            /// <summary>
            /// Layer in which the filter is to be installed.
            /// </summary>
            public NativeGuid LayerKey
            {
                get { return layerKey; }
                set { layerKey = value; }
            }

            /// <summary>
            /// Sub-layer in which the filter is to be installed.
            /// </summary>
            public NativeGuid SubLayerKey
            {
                get { return subLayerKey; }
                set { subLayerKey = value; }
            }

            /// <summary>
            /// Weight of the filter within the sub-layer.
            /// </summary>
            public FwpValue0 Weight
            {
                get { return weight; }
                set { weight = value; }
            }

            /// <summary>
            /// Number of Filter conditions.
            /// </summary>
            public uint NumFilterConditions
            {
                get { return numFilterConditions; }
                set { numFilterConditions = value; }
            }

            /// <summary>
            /// Condition is a mean to match the packet. If the packet matches all the 
            /// conditions in this array, the action will be invoked.
            /// </summary>
            public IntPtr FilterCondition
            {
                get { return filterCondition; }
                set { filterCondition = value; }
            }

            // Set this field to FWP_ACTION_BLOCK or FWP_ACTION_PERMIT if the filter 
            // is an ordinary block or permit filter. To specify that a callout should 
            // be invoked, set this field to FWP_ACTION_CALLOUT_TERMINATING, 
            // FWP_ACTION_CALLOUT_INSPECTION, or FWP_ACTION_CALLOUT_UNKNOWN as appropriate. 
            // The caller must also set the actionType and mkCalloutKey members of the 
            // FWPM_ACTION0 structure.
            public FwpmAction0 Action
            {
                get { return action; }
                set { action = value; }
            }

            /// <summary>
            /// Context value for an associated callout, if any.
            /// This member is obsolete. Future software should use providerContextKey.
            /// </summary>
            public FwpmFilter0Context Context
            {
                get { return context; }
                set { context = value; }
            }

            /// <summary>
            /// Reserved, must be NULL.
            /// </summary>
            public IntPtr Reserved
            {
                get { return reserved; }
                set { reserved = value; }
            }

            /// <summary>
            /// BFE inserted assigned identifier for runtime lookup.
            /// </summary>
            public UInt64 FilterId
            {
                get { return filterId; }
                set { filterId = value; }
            }

            /// <summary>
            /// Weight of the filter after canonicalization.
            /// </summary>
            public FwpValue0 EffectiveWeight
            {
                get { return effectiveWeight; }
                set { effectiveWeight = value; }
            }
        }
        #endregion

        #region Members
        public static NativeGuid FWPM_CONDITION_ALE_APP_ID = WinNtNativeMethods.DefineGuid(0xD78E1E87, 0x8644, 0x4ea5, 0x94, 0x37, 0xD8, 0x09, 0xEC, 0xEF, 0xC9, 0x71);

        [FwpLayer]
        public static NativeGuid FWPM_LAYER_INBOUND_IPPACKET_V4 = WinNtNativeMethods.DefineGuid(0xC86FD1BF, 0x21CD, 0x497e, 0xA0, 0xBB, 0x17, 0x42, 0x5C, 0x88, 0x5C, 0x58);

        [FwpLayer]
        public static NativeGuid FWPM_LAYER_INBOUND_IPPACKET_V4_DISCARD = WinNtNativeMethods.DefineGuid(0xB5A230D0, 0xA8C0, 0x44f2, 0x91, 0x6E, 0x99, 0x1B, 0x53, 0xDE, 0xD1, 0xF7);

        [FwpLayer]
        public static NativeGuid FWPM_LAYER_INBOUND_IPPACKET_V6 = WinNtNativeMethods.DefineGuid(0xF52032CB, 0x991C, 0x46e7, 0x97, 0x1D, 0x26, 0x01, 0x45, 0x9A, 0x91, 0xCA);

        [FwpLayer]
        public static NativeGuid FWPM_LAYER_INBOUND_IPPACKET_V6_DISCARD = WinNtNativeMethods.DefineGuid(0xBB24C279, 0x93B4, 0x47a2, 0x83, 0xAD, 0xAE, 0x16, 0x98, 0xB5, 0x08, 0x85);

        [FwpLayer]
        public static NativeGuid FWPM_LAYER_OUTBOUND_IPPACKET_V4 = WinNtNativeMethods.DefineGuid(0x1E5C9FAE, 0x8A84, 0x4135, 0xA3, 0x31, 0x95, 0x0B, 0x54, 0x22, 0x9E, 0xCD);

        [FwpLayer]
        public static NativeGuid FWPM_LAYER_OUTBOUND_IPPACKET_V4_DISCARD = WinNtNativeMethods.DefineGuid(0x08E4BCB5, 0xB647, 0x48f3, 0x95, 0x3C, 0xE5, 0xDD, 0xBD, 0x03, 0x93, 0x7E);

        [FwpLayer]
        public static NativeGuid FWPM_LAYER_OUTBOUND_IPPACKET_V6 = WinNtNativeMethods.DefineGuid(0xA3B3AB6B, 0x3564, 0x488C, 0x91, 0x17, 0xF3, 0x4E, 0x82, 0x14, 0x27, 0x63);

        [FwpLayer]
        public static NativeGuid FWPM_LAYER_OUTBOUND_IPPACKET_V6_DISCARD = WinNtNativeMethods.DefineGuid(0x9513D7C4, 0xA934, 0x49dc, 0x91, 0xA7, 0x6C, 0xCB, 0x80, 0xCC, 0x02, 0xE3);

        [FwpLayer]
        public static NativeGuid FWPM_LAYER_IPFORWARD_V4 = WinNtNativeMethods.DefineGuid(0xA82ACC24, 0x4EE1, 0x4EE1, 0xB4, 0x65, 0xFD, 0x1D, 0x25, 0xCB, 0x10, 0xA4);

        [FwpLayer]
        public static NativeGuid FWPM_LAYER_IPFORWARD_V4_DISCARD = WinNtNativeMethods.DefineGuid(0x9E9EA773, 0x2FAE, 0x4210, 0x8F, 0x17, 0x34, 0x12, 0x9E, 0xF3, 0x69, 0xEB);

        [FwpLayer]
        public static NativeGuid FWPM_LAYER_IPFORWARD_V6 = WinNtNativeMethods.DefineGuid(0x7B964818, 0x19C7, 0x493a, 0xB7, 0x1F, 0x83, 0x2C, 0x36, 0x84, 0xD2, 0x8C);

        [FwpLayer]
        public static NativeGuid FWPM_LAYER_IPFORWARD_V6_DISCARD = WinNtNativeMethods.DefineGuid(0x31524A5D, 0x1DFE, 0x472F, 0xBB, 0x93, 0x51, 0x8E, 0xE9, 0x45, 0xD8, 0xA2);

        [FwpLayer]
        public static NativeGuid FWPM_LAYER_INBOUND_TRANSPORT_V4 = WinNtNativeMethods.DefineGuid(0x5926DFC8, 0xE3CF, 0x4426, 0xA2, 0x83, 0xDC, 0x39, 0x3F, 0x5D, 0x0F, 0x9D);

        [FwpLayer]
        public static NativeGuid FWPM_LAYER_INBOUND_TRANSPORT_V4_DISCARD = WinNtNativeMethods.DefineGuid(0xAC4A9833, 0xF69D, 0x4648, 0xB2, 0x61, 0x6D, 0xC8, 0x48, 0x35, 0xEF, 0x39);

        [FwpLayer]
        public static NativeGuid FWPM_LAYER_INBOUND_TRANSPORT_V6 = WinNtNativeMethods.DefineGuid(0x634A869F, 0xFC23, 0x4b90, 0xB0, 0xC1, 0xBF, 0x62, 0x0A, 0x36, 0xAE, 0x6F);

        [FwpLayer]
        public static NativeGuid FWPM_LAYER_INBOUND_TRANSPORT_V6_DISCARD = WinNtNativeMethods.DefineGuid(0x2A6FF955, 0x3B2B, 0x49d2, 0x98, 0x48, 0xAD, 0x9D, 0x72, 0xDC, 0xAA, 0xB7);

        [FwpLayer]
        public static NativeGuid FWPM_LAYER_OUTBOUND_TRANSPORT_V4 = WinNtNativeMethods.DefineGuid(0x09E61AEA, 0xD214, 0x46e2, 0x9B, 0x21, 0xB2, 0x6B, 0x0B, 0x2F, 0x28, 0xC8);

        [FwpLayer]
        public static NativeGuid FWPM_LAYER_OUTBOUND_TRANSPORT_V4_DISCARD = WinNtNativeMethods.DefineGuid(0xC5F10551, 0xBDB0, 0x43d7, 0xA3, 0x13, 0x50, 0xE2, 0x11, 0xF4, 0xD6, 0x8A);

        [FwpLayer]
        public static NativeGuid FWPM_LAYER_OUTBOUND_TRANSPORT_V6 = WinNtNativeMethods.DefineGuid(0xE1735BDE, 0x013F, 0x4655, 0xB3, 0x51, 0xA4, 0x9E, 0x15, 0x76, 0x2D, 0xF0);

        [FwpLayer]
        public static NativeGuid FWPM_LAYER_OUTBOUND_TRANSPORT_V6_DISCARD = WinNtNativeMethods.DefineGuid(0xF433DF69, 0xCCBD, 0x482e, 0xB9, 0xB2, 0x57, 0x16, 0x56, 0x58, 0xC3, 0xB3);

        [FwpLayer]
        public static NativeGuid FWPM_LAYER_STREAM_V4 = WinNtNativeMethods.DefineGuid(0x3B89653C, 0xC170, 0x49e4, 0xB1, 0xCD, 0xE0, 0xEE, 0xEE, 0xE1, 0x9A, 0x3E);

        [FwpLayer]
        public static NativeGuid FWPM_LAYER_STREAM_V4_DISCARD = WinNtNativeMethods.DefineGuid(0x25C4C2C2, 0x25FF, 0x4352, 0x82, 0xF9, 0xC5, 0x4A, 0x4A, 0x47, 0x26, 0xDC);

        [FwpLayer]
        public static NativeGuid FWPM_LAYER_STREAM_V6 = WinNtNativeMethods.DefineGuid(0x47C9137A, 0x7EC4, 0x46b3, 0xB6, 0xE4, 0x48, 0xE9, 0x26, 0xB1, 0xED, 0xA4);

        [FwpLayer]
        public static NativeGuid FWPM_LAYER_STREAM_V6_DISCARD = WinNtNativeMethods.DefineGuid(0x10A59FC7, 0xB628, 0x4c41, 0x9E, 0xB8, 0xCF, 0x37, 0xD5, 0x51, 0x03, 0xCF);

        [FwpLayer]
        public static NativeGuid FWPM_LAYER_DATAGRAM_DATA_V4 = WinNtNativeMethods.DefineGuid(0x3D08BF4E, 0x45F6, 0x4930, 0xA9, 0x22, 0x41, 0x70, 0x98, 0xE2, 0x00, 0x27);

        [FwpLayer]
        public static NativeGuid FWPM_LAYER_DATAGRAM_DATA_V4_DISCARD = WinNtNativeMethods.DefineGuid(0x18E330C6, 0x7248, 0x4E52, 0xAA, 0xAB, 0x47, 0x2E, 0xD6, 0x77, 0x04, 0xFD);

        [FwpLayer]
        public static NativeGuid FWPM_LAYER_DATAGRAM_DATA_V6 = WinNtNativeMethods.DefineGuid(0xFA45FE2F, 0x3CBA, 0x4427, 0x87, 0xFC, 0x57, 0xB9, 0xA4, 0xB1, 0x0D, 0x00);

        [FwpLayer]
        public static NativeGuid FWPM_LAYER_DATAGRAM_DATA_V6_DISCARD = WinNtNativeMethods.DefineGuid(0x09D1DFE1, 0x9B86, 0x4A42, 0xBE, 0x9D, 0x8C, 0x31, 0x5B, 0x92, 0xA5, 0xD0);

        [FwpLayer]
        public static NativeGuid FWPM_LAYER_INBOUND_ICMP_ERROR_V4 = WinNtNativeMethods.DefineGuid(0x61499990, 0x3CB6, 0x4E84, 0xB9, 0x50, 0x53, 0xB9, 0x4B, 0x69, 0x64, 0xF3);

        [FwpLayer]
        public static NativeGuid FWPM_LAYER_INBOUND_ICMP_ERROR_V4_DISCARD = WinNtNativeMethods.DefineGuid(0xA6B17075, 0xEBAF, 0x4053, 0xA4, 0xE7, 0x21, 0x3C, 0x81, 0x21, 0xED, 0xE5);

        [FwpLayer]
        public static NativeGuid FWPM_LAYER_INBOUND_ICMP_ERROR_V6 = WinNtNativeMethods.DefineGuid(0x65F9BDFF, 0x3B2D, 0x4E5D, 0xB8, 0xC6, 0xC7, 0x20, 0x65, 0x1F, 0xE8, 0x98);

        [FwpLayer]
        public static NativeGuid FWPM_LAYER_INBOUND_ICMP_ERROR_V6_DISCARD = WinNtNativeMethods.DefineGuid(0xA6E7CCC0, 0x08FB, 0x468D, 0xA4, 0x72, 0x97, 0x71, 0xD5, 0x59, 0x5E, 0x09);

        [FwpLayer]
        public static NativeGuid FWPM_LAYER_OUTBOUND_ICMP_ERROR_V4 = WinNtNativeMethods.DefineGuid(0x41390100, 0x564C, 0x4B32, 0xBC, 0x1D, 0x71, 0x80, 0x48, 0x35, 0x4D, 0x7C);

        [FwpLayer]
        public static NativeGuid FWPM_LAYER_OUTBOUND_ICMP_ERROR_V4_DISCARD = WinNtNativeMethods.DefineGuid(0xB3598D36, 0x0561, 0x4588, 0xA6, 0xBF, 0xE9, 0x55, 0xE3, 0xF6, 0x26, 0x4B);

        [FwpLayer]
        public static NativeGuid FWPM_LAYER_OUTBOUND_ICMP_ERROR_V6 = WinNtNativeMethods.DefineGuid(0x7FB03B60, 0x7B8D, 0x4DFA, 0xBA, 0xDD, 0x98, 0x01, 0x76, 0xFC, 0x4E, 0x12);

        [FwpLayer]
        public static NativeGuid FWPM_LAYER_OUTBOUND_ICMP_ERROR_V6_DISCARD = WinNtNativeMethods.DefineGuid(0x65F2E647, 0x8D0C, 0x4F47, 0xB1, 0x9B, 0x33, 0xA4, 0xD3, 0xF1, 0x35, 0x7C);

        [FwpLayer]
        public static NativeGuid FWPM_LAYER_ALE_RESOURCE_ASSIGNMENT_V4 = WinNtNativeMethods.DefineGuid(0x1247D66D, 0x0B60, 0x4A15, 0x8D, 0x44, 0x71, 0x55, 0xD0, 0xF5, 0x3A, 0x0C);

        [FwpLayer]
        public static NativeGuid FWPM_LAYER_ALE_RESOURCE_ASSIGNMENT_V4_DISCARD = WinNtNativeMethods.DefineGuid(0x0B5812A2, 0xC3FF, 0x4ECA, 0xB8, 0x8D, 0xC7, 0x9E, 0x20, 0xAC, 0x63, 0x22);

        [FwpLayer]
        public static NativeGuid FWPM_LAYER_ALE_RESOURCE_ASSIGNMENT_V6 = WinNtNativeMethods.DefineGuid(0x55A650E1, 0x5F0A, 0x4ECA, 0xA6, 0x53, 0x88, 0xF5, 0x3B, 0x26, 0xAA, 0x8C);

        [FwpLayer]
        public static NativeGuid FWPM_LAYER_ALE_RESOURCE_ASSIGNMENT_V6_DISCARD = WinNtNativeMethods.DefineGuid(0xCBC998BB, 0xC51F, 0x4C1A, 0xBB, 0x4F, 0x97, 0x75, 0xFC, 0xAC, 0xAB, 0x2F);

        [FwpLayer]
        public static NativeGuid FWPM_LAYER_ALE_AUTH_LISTEN_V4 = WinNtNativeMethods.DefineGuid(0x88BB5DAD, 0x76D7, 0x4227, 0x9C, 0x71, 0xDF, 0x0A, 0x3E, 0xD7, 0xBE, 0x7E);

        [FwpLayer]
        public static NativeGuid FWPM_LAYER_ALE_AUTH_LISTEN_V4_DISCARD = WinNtNativeMethods.DefineGuid(0x371DFADA, 0x9F26, 0x45FD, 0xB4, 0xEB, 0xC2, 0x9E, 0xB2, 0x12, 0x89, 0x3F);

        [FwpLayer]
        public static NativeGuid FWPM_LAYER_ALE_AUTH_LISTEN_V6 = WinNtNativeMethods.DefineGuid(0x7AC9DE24, 0x17DD, 0x4814, 0xB4, 0xBD, 0xA9, 0xFB, 0xC9, 0x5A, 0x32, 0x1B);

        [FwpLayer]
        public static NativeGuid FWPM_LAYER_ALE_AUTH_LISTEN_V6_DISCARD = WinNtNativeMethods.DefineGuid(0x60703B07, 0x63C8, 0x48E9, 0xAD, 0xA3, 0x12, 0xB1, 0xAF, 0x40, 0xA6, 0x17);

        [FwpLayer]
        public static NativeGuid FWPM_LAYER_ALE_AUTH_RECV_ACCEPT_V4 = WinNtNativeMethods.DefineGuid(0xE1CD9FE7, 0xF4B5, 0x4273, 0x96, 0xC0, 0x59, 0x2E, 0x48, 0x7B, 0x86, 0x50);

        [FwpLayer]
        public static NativeGuid FWPM_LAYER_ALE_AUTH_RECV_ACCEPT_V4_DISCARD = WinNtNativeMethods.DefineGuid(0x9EEAA99B, 0xBD22, 0x4227, 0x91, 0x9F, 0x00, 0x73, 0xC6, 0x33, 0x57, 0xB1);

        [FwpLayer]
        public static NativeGuid FWPM_LAYER_ALE_AUTH_RECV_ACCEPT_V6 = WinNtNativeMethods.DefineGuid(0xA3B42C97, 0x9F04, 0x4672, 0xB8, 0x7E, 0xCE, 0xE9, 0xC4, 0x83, 0x25, 0x7F);

        [FwpLayer]
        public static NativeGuid FWPM_LAYER_ALE_AUTH_RECV_ACCEPT_V6_DISCARD = WinNtNativeMethods.DefineGuid(0x89455B97, 0xDBE1, 0x453F, 0xA2, 0x24, 0x13, 0xDA, 0x89, 0x5A, 0xF3, 0x96);

        [FwpLayer]
        public static NativeGuid FWPM_LAYER_ALE_AUTH_CONNECT_V4 = WinNtNativeMethods.DefineGuid(0xC38D57D1, 0x05A7, 0x4C33, 0x90, 0x4F, 0x7F, 0xBC, 0xEE, 0xE6, 0x0E, 0x82);

        [FwpLayer]
        public static NativeGuid FWPM_LAYER_ALE_AUTH_CONNECT_V4_DISCARD = WinNtNativeMethods.DefineGuid(0xD632A801, 0xF5BA, 0x4AD6, 0x96, 0xE3, 0x60, 0x70, 0x17, 0xD9, 0x83, 0x6A);

        [FwpLayer]
        public static NativeGuid FWPM_LAYER_ALE_AUTH_CONNECT_V6 = WinNtNativeMethods.DefineGuid(0x4A72393B, 0x319F, 0x44BC, 0x84, 0xC3, 0xBA, 0x54, 0xDC, 0xB3, 0xB6, 0xB4);

        [FwpLayer]
        public static NativeGuid FWPM_LAYER_ALE_AUTH_CONNECT_V6_DISCARD = WinNtNativeMethods.DefineGuid(0xC97BC3B8, 0xC9A3, 0x4E33, 0x86, 0x95, 0x8E, 0x17, 0xAA, 0xD4, 0xDE, 0x09);

        [FwpLayer]
        public static NativeGuid FWPM_LAYER_ALE_FLOW_ESTABLISHED_V4 = WinNtNativeMethods.DefineGuid(0xAF80470A, 0x5596, 0x4C13, 0x99, 0x92, 0x53, 0x9E, 0x6F, 0xE5, 0x79, 0x67);

        [FwpLayer]
        public static NativeGuid FWPM_LAYER_ALE_FLOW_ESTABLISHED_V4_DISCARD = WinNtNativeMethods.DefineGuid(0x146AE4A9, 0xa1d2, 0x4d43, 0xa3, 0x1a, 0x4c, 0x42, 0x68, 0x2b, 0x8e, 0x4f);

        [FwpLayer]
        public static NativeGuid FWPM_LAYER_ALE_FLOW_ESTABLISHED_V6 = WinNtNativeMethods.DefineGuid(0x7021D2B3, 0xDFA4, 0x406E, 0xaf, 0xeb, 0x6a, 0xfa, 0xf7, 0xe7, 0x0e, 0xfd);

        [FwpLayer]
        public static NativeGuid FWPM_LAYER_ALE_FLOW_ESTABLISHED_V6_DISCARD = WinNtNativeMethods.DefineGuid(0x46928636, 0xBBCA, 0x4B76, 0x94, 0x1D, 0x0F, 0xA7, 0xF5, 0xD7, 0xD3, 0x72);

        [FwpLayer]
        public static NativeGuid FWPM_LAYER_INBOUND_MAC_FRAME_ETHERNET = WinNtNativeMethods.DefineGuid(0xEFFB7EDB, 0x0055, 0x4F9A, 0xa2, 0x31, 0x4F, 0xF8, 0x13, 0x1A, 0xD1, 0x91);

        [FwpLayer]
        public static NativeGuid FWPM_LAYER_OUTBOUND_MAC_FRAME_ETHERNET = WinNtNativeMethods.DefineGuid(0x694673BC, 0xD6DB, 0x4870, 0xAD, 0xEE, 0x0A, 0xCD, 0xBD, 0xB7, 0xF4, 0xB2);

        [FwpLayer]
        public static NativeGuid FWPM_LAYER_INBOUND_MAC_FRAME_NATIVE = WinNtNativeMethods.DefineGuid(0xD4220BD3, 0x62CE, 0x4F08, 0xae, 0x88, 0xb5, 0x6e, 0x85, 0x26, 0xdf, 0x50);

        [FwpLayer]
        public static NativeGuid FWPM_LAYER_OUTBOUND_MAC_FRAME_NATIVE = WinNtNativeMethods.DefineGuid(0x94C44912, 0x9D6F, 0x4EBF, 0xB9, 0x95, 0x05, 0xAB, 0x8A, 0x08, 0x8D, 0x1B);

        [FwpLayer]
        public static NativeGuid FWPM_LAYER_INGRESS_VSWITCH_ETHERNET = WinNtNativeMethods.DefineGuid(0x7D98577A, 0x9A87, 0x41EC, 0x97, 0x18, 0x7C, 0xF5, 0x89, 0xC9, 0xF3, 0x2D);

        [FwpLayer]
        public static NativeGuid FWPM_LAYER_EGRESS_VSWITCH_ETHERNET = WinNtNativeMethods.DefineGuid(0x86C872B0, 0x76FA, 0x4B79, 0x93, 0xA4, 0x07, 0x50, 0x53, 0x0A, 0xE2, 0x92);

        [FwpLayer]
        public static NativeGuid FWPM_LAYER_INGRESS_VSWITCH_TRANSPORT_V4 = WinNtNativeMethods.DefineGuid(0xB2696FF6, 0x774F, 0x4554, 0x9F, 0x7D, 0x3D, 0xA3, 0x94, 0x5F, 0x8E, 0x85);

        [FwpLayer]
        public static NativeGuid FWPM_LAYER_INGRESS_VSWITCH_TRANSPORT_V6 = WinNtNativeMethods.DefineGuid(0x5EE314FC, 0x7D8A, 0x47F4, 0xB7, 0xE3, 0x29, 0x1A, 0x36, 0xDA, 0x4E, 0x12);

        [FwpLayer]
        public static NativeGuid FWPM_LAYER_EGRESS_VSWITCH_TRANSPORT_V4 = WinNtNativeMethods.DefineGuid(0xB92350B6, 0x91F0, 0x46B6, 0xBD, 0xC4, 0x87, 0x1D, 0xFD, 0x4A, 0x7C, 0x98);

        [FwpLayer]
        public static NativeGuid FWPM_LAYER_EGRESS_VSWITCH_TRANSPORT_V6 = WinNtNativeMethods.DefineGuid(0x1B2DEF23, 0x1881, 0x40BD, 0x82, 0xF4, 0x42, 0x54, 0xE6, 0x31, 0x41, 0xCB);

        [FwpLayer]
        public static NativeGuid FWPM_LAYER_INBOUND_TRANSPORT_FAST = WinNtNativeMethods.DefineGuid(0xE41D2719, 0x05C7, 0x40F0, 0x89, 0x83, 0xEA, 0x8D, 0x17, 0xBB, 0xC2, 0xF6);

        [FwpLayer]
        public static NativeGuid FWPM_LAYER_OUTBOUND_TRANSPORT_FAST = WinNtNativeMethods.DefineGuid(0x13ED4388, 0xA070, 0x4815, 0x99, 0x35, 0x7A, 0x9B, 0xE6, 0x40, 0x8B, 0x78);

        [FwpLayer]
        public static NativeGuid FWPM_LAYER_INBOUND_MAC_FRAME_NATIVE_FAST = WinNtNativeMethods.DefineGuid(0x853AAA8E, 0x2B78, 0x4D24, 0xA8, 0x04, 0x36, 0xDB, 0x08, 0xB2, 0x97, 0x11);

        [FwpLayer]
        public static NativeGuid FWPM_LAYER_OUTBOUND_MAC_FRAME_NATIVE_FAST = WinNtNativeMethods.DefineGuid(0x470DF946, 0xC962, 0x486F, 0x94, 0x46, 0x82, 0x93, 0xCB, 0xC7, 0x5E, 0xB8);

        [FwpLayer]
        public static NativeGuid FWPM_LAYER_IPSEC_KM_DEMUX_V4 = WinNtNativeMethods.DefineGuid(0xF02B1526, 0xA459, 0x4A51, 0xB9, 0xE3, 0x75, 0x9D, 0xE5, 0x2B, 0x9D, 0x2C);

        [FwpLayer]
        public static NativeGuid FWPM_LAYER_IPSEC_KM_DEMUX_V6 = WinNtNativeMethods.DefineGuid(0x2F755CF6, 0x2FD4, 0x4E88, 0xB3, 0xE4, 0xA9, 0x1B, 0xCA, 0x49, 0x52, 0x35);

        [FwpLayer]
        public static NativeGuid FWPM_LAYER_IPSEC_V4 = WinNtNativeMethods.DefineGuid(0xEDA65C74, 0x610D, 0x4BC5, 0x94, 0x8F, 0x3C, 0x4F, 0x89, 0x55, 0x68, 0x67);

        [FwpLayer]
        public static NativeGuid FWPM_LAYER_IPSEC_V6 = WinNtNativeMethods.DefineGuid(0x13C48442, 0x8D87, 0x4261, 0x9A, 0x29, 0x59, 0xD2, 0xAB, 0xC3, 0x48, 0xB4);

        [FwpLayer]
        public static NativeGuid FWPM_LAYER_IKEEXT_V4 = WinNtNativeMethods.DefineGuid(0xB14B7BDB, 0xDBBD, 0x473E, 0xBE, 0xD4, 0x8B, 0x47, 0x08, 0xD4, 0xF2, 0x70);

        [FwpLayer]
        public static NativeGuid FWPM_LAYER_IKEEXT_V6 = WinNtNativeMethods.DefineGuid(0xB64786B3, 0xF687, 0x4EB9, 0x89, 0xD2, 0x8E, 0xF3, 0x2A, 0xCD, 0xAB, 0xE2);

        [FwpLayer]
        public static NativeGuid FWPM_LAYER_RPC_UM = WinNtNativeMethods.DefineGuid(0x75A89DDA, 0x95E4, 0x40F3, 0xAD, 0xC7, 0x76, 0x88, 0xA9, 0xC8, 0x47, 0xE1);

        [FwpLayer]
        public static NativeGuid FWPM_LAYER_RPC_EPMAP = WinNtNativeMethods.DefineGuid(0x9247BC61, 0xEB07, 0x47EE, 0x87, 0x2C, 0xBF, 0xD7, 0x8B, 0xFD, 0x16, 0x16);

        [FwpLayer]
        public static NativeGuid FWPM_LAYER_RPC_EP_ADD = WinNtNativeMethods.DefineGuid(0x618DFFC7, 0xC450, 0x4943, 0x95, 0xDB, 0x99, 0xB4, 0xC1, 0x6A, 0x55, 0xD4);

        [FwpLayer]
        public static NativeGuid FWPM_LAYER_RPC_PROXY_CONN = WinNtNativeMethods.DefineGuid(0x94A4B50B, 0xBA5C, 0x4F27, 0x90, 0x7A, 0x22, 0x9F, 0xAC, 0x0C, 0x2A, 0x7A);

        [FwpLayer]
        public static NativeGuid FWPM_LAYER_RPC_PROXY_IF = WinNtNativeMethods.DefineGuid(0xF8A38615, 0xE12C, 0x41AC, 0x98, 0xDF, 0x12, 0x1A, 0xD9, 0x81, 0xAA, 0xDE);

        [FwpLayer]
        public static NativeGuid FWPM_LAYER_KM_AUTHORIZATION = WinNtNativeMethods.DefineGuid(0x4AA226E9, 0x9020, 0x45FB, 0x95, 0x6A, 0xC0, 0x24, 0x9D, 0x84, 0x11, 0x95);

        [FwpLayer]
        public static NativeGuid FWPM_LAYER_NAME_RESOLUTION_CACHE_V4 = WinNtNativeMethods.DefineGuid(0x0C2AA681, 0x905B, 0x4CCD, 0xA4, 0x67, 0x4D, 0xD8, 0x11, 0xD0, 0x7B, 0x7B);

        [FwpLayer]
        public static NativeGuid FWPM_LAYER_NAME_RESOLUTION_CACHE_V6 = WinNtNativeMethods.DefineGuid(0x92D592FA, 0x6B01, 0x434A, 0x9D, 0xEA, 0xD1, 0xE9, 0x6E, 0xA9, 0x7D, 0xA9);

        [FwpLayer]
        public static NativeGuid FWPM_LAYER_ALE_RESOURCE_RELEASE_V4 = WinNtNativeMethods.DefineGuid(0x74365CCE, 0xCCB0, 0x401A, 0xBF, 0xC1, 0xB8, 0x99, 0x34, 0xAD, 0x7E, 0x15);

        [FwpLayer]
        public static NativeGuid FWPM_LAYER_ALE_RESOURCE_RELEASE_V6 = WinNtNativeMethods.DefineGuid(0xF4E5CE80, 0xEDCC, 0x4E13, 0x8A, 0x2F, 0xB9, 0x14, 0x54, 0xBB, 0x05, 0x7B);

        [FwpLayer]
        public static NativeGuid FWPM_LAYER_ALE_ENDPOINT_CLOSURE_V4 = WinNtNativeMethods.DefineGuid(0xB4766427, 0xE2A2, 0x467A, 0xBD, 0x7E, 0xDB, 0xCD, 0x1B, 0xD8, 0x5A, 0x09);

        [FwpLayer]
        public static NativeGuid FWPM_LAYER_ALE_ENDPOINT_CLOSURE_V6 = WinNtNativeMethods.DefineGuid(0xBB536CCD, 0x4755, 0x4BA9, 0x9F, 0xF7, 0xF9, 0xED, 0xF8, 0x69, 0x9C, 0x7B);

        [FwpLayer]
        public static NativeGuid FWPM_LAYER_ALE_CONNECT_REDIRECT_V4 = WinNtNativeMethods.DefineGuid(0xc6e63c8c, 0xb784, 0x4562, 0xaa, 0x7d, 0x0a, 0x67, 0xcf, 0xca, 0xf9, 0xa3);

        [FwpLayer]
        public static NativeGuid FWPM_LAYER_ALE_CONNECT_REDIRECT_V6 = WinNtNativeMethods.DefineGuid(0x587e54a7, 0x8046, 0x42ba, 0xa0, 0xaa, 0xb7, 0x16, 0x25, 0x0f, 0xc7, 0xfd);

        [FwpLayer]
        public static NativeGuid FWPM_LAYER_ALE_BIND_REDIRECT_V4 = WinNtNativeMethods.DefineGuid(0x66978cad, 0xc704, 0x42ac, 0x86, 0xac, 0x7c, 0x1a, 0x23, 0x1b, 0xd2, 0x53);

        [FwpLayer]
        public static NativeGuid FWPM_LAYER_ALE_BIND_REDIRECT_V6 = WinNtNativeMethods.DefineGuid(0xbef02c9c, 0x606b, 0x4536, 0x8c, 0x26, 0x1c, 0x2f, 0xc7, 0xb6, 0x31, 0xd4);

        [FwpLayer]
        public static NativeGuid FWPM_LAYER_STREAM_PACKET_V4 = WinNtNativeMethods.DefineGuid(0xaf52d8ec, 0xcb2d, 0x44e5, 0xad, 0x92, 0xf8, 0xdc, 0x38, 0xd2, 0xeb, 0x29);

        [FwpLayer]
        public static NativeGuid FWPM_LAYER_STREAM_PACKET_V6 = WinNtNativeMethods.DefineGuid(0x779a8ca3, 0xf099, 0x468f, 0xb5, 0xd4, 0x83, 0x53, 0x5c, 0x46, 0x1c, 0x02);

        [FwpLayer]
        public static NativeGuid FWPM_LAYER_INBOUND_RESERVED2 = WinNtNativeMethods.DefineGuid(0xf4fb8d55, 0xc076, 0x46d8, 0xa2, 0xc7, 0x6a, 0x4c, 0x72, 0x2c, 0xa4, 0xed);

        private static List<KeyValuePair<NativeGuid, FwpLayerAttribute>> layerAttributes = ReflectionHelper.ReadStaticAttributesList<NativeGuid, FwpLayerAttribute>(typeof(FwpuclntNativeMethods));

        public static NativeGuid[] Layers
        {
            get
            {
                return
                (
                    from p
                    in layerAttributes
                    select p.Key
                ).ToArray();
            }
        }

        /// <summary>
        /// Marks elements as layers.
        /// </summary>
        [AttributeUsage(AttributeTargets.Field)]
        internal class FwpLayerAttribute : Attribute
        {
        }
        #endregion

        #region Lifted type

        /// <summary>
        /// FWPM_FILTER_CONDITION0.conditionValue, FWPS_INCOMING_METADATA_VALUES0.filterContext
        /// and FWPM_FILTER0.filterCondition field.
        /// </summary>
        public class FwpRange
        {
            private object low;

            private object high;

            public static FwpRange FromPtr(IntPtr ptr)
            {
                if (ptr == IntPtr.Zero)
                {
                    return null;
                }
                else
                {
                    var rowPtr = InteropHelper.PtrToStructure<FwpRange0>(ptr);

                    return new FwpRange
                    {
                        low = FwpuclntNativeMethods.GetValue(rowPtr.ValueLow),
                        high = FwpuclntNativeMethods.GetValue(rowPtr.ValueHigh)
                    };
                }
            }
        }
        #endregion

        #region  Functions


        public static object GetConditionValue(FwpmConditionValue0 nativeValue)
        {
            switch ((FwpDataType)nativeValue.Type)
            {
                case FwpDataType.FWP_UINT8:
                    return nativeValue.Content.Uint8;

                case FwpDataType.FWP_UINT16:
                    return nativeValue.Content.Uint16;

                case FwpDataType.FWP_UINT32:
                    return nativeValue.Content.Uint32;

                case FwpDataType.FWP_BYTE_BLOB_TYPE:
                    {
                        var blobPtr = nativeValue.Content.ByteBlob;

                        var blob = blobPtr != IntPtr.Zero ? InteropHelper.PtrToStructure<FwpByteBlob>(blobPtr) : (FwpByteBlob?)null;

                        if(blob.HasValue)
                        {
                            return GetBytesBlobData(blob.Value);
                        }
                        else
                        {
                            return null;
                        }
                    }

                case FwpDataType.FWP_SECURITY_DESCRIPTOR_TYPE:
                    {
                        var sdPtr = nativeValue.Content.Sd;

                        var sd = sdPtr != IntPtr.Zero ? InteropHelper.PtrToStructure<FwpByteBlob>(sdPtr) : (FwpByteBlob?)null;

                        if(sd.HasValue)
                        {
                            return GetBytesBlobData(sd.Value);
                        }
                        else
                        {
                            return null;
                        }
                    }

                case FwpDataType.FWP_SID:
                    {
                        var sidPtr = nativeValue.Content.Sid;

                        return WinNtNativeMethods.Sid.FromPtr(sidPtr);
                    }

                case FwpDataType.FWP_RANGE_TYPE:
                    {
                        return FwpRange.FromPtr(nativeValue.Content.RangeValue);
                    }

                default:
                    return null;
            }
        }

        public static object GetValue(FwpValue0 nativeValue)
        {
            switch ((FwpDataType)nativeValue.Type)
            {
                case FwpDataType.FWP_EMPTY:
                    return null;

                case FwpDataType.FWP_UINT32:
                    return nativeValue.Content.Uint32;

                case FwpDataType.FWP_UINT64:
                    return nativeValue.Content.Uint64 != IntPtr.Zero ? InteropHelper.PtrToStructure<UInt64>(nativeValue.Content.Uint64) : 0;


                case FwpDataType.FWP_BYTE_ARRAY16_TYPE:
                    {
                        var blobPtr = nativeValue.Content.ByteArray16;

                        var blob = blobPtr != IntPtr.Zero ? InteropHelper.PtrToStructure<FwpByteArray16>(blobPtr) : (FwpByteArray16?)null;

                        return blob;
                    }

                default:
                    return null;
            }
        }

        public static FwpmConditionValue0? ToConditionValue(UnmanagedMemoryCache cache, object value)
        {
            if (cache == null)
            {
                return null;
            }

            if (value is string)
            {
                var bytes = InteropHelper.GetVariableLengthBytes(System.Text.Encoding.Unicode, (string)value, new byte[2]);

                var handle = cache.New(bytes);

                return new FwpmConditionValue0
                {
                    Type = (uint)FwpDataType.FWP_UNICODE_STRING_TYPE,
                    Content = new FwpConditionValue0Content
                    {
                        UnicodeString = handle.Ptr
                    }
                };
            }
            else
            {
                return null;
            }
        }

        public static byte[] GetBytesBlobData(FwpByteBlob blob)
        {
            if (blob.Size <= 0 || blob.Data == IntPtr.Zero)
            {
                return null;
            }

            var data = new byte[blob.Size];

            Marshal.Copy(blob.Data, data, 0, (int)blob.Size);

            return data;
        }
        #endregion
    }
}
