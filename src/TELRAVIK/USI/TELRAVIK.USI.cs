/*
 * Declares managed counterparts of native status codes, type tags and a string structure, so they
 * can pass between managed and native code as plain integers and a fixed memory layout. Status
 * values are ints where zero is success and every other code is negative, grouped roughly by
 * hundreds, for example -1300 to -1333 for names with the STORE prefix and -1400 to -1404 for the
 * transaction and undo names. tUsiString mirrors a native three-field structure, and tUsiType
 * fixes numeric type tags. None of these types carries behavior; their numbers and field order are
 * the whole contract.
 */
namespace TELRAVIK.USI
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Because failures are negative, a caller can test status &lt; 0. Several names share a value
    /// (-503, -1402, -1803, -4131), which makes them aliases: a switch may list only one name per
    /// value, and ToString returns just one of the names.
    /// </summary>
    public enum tUsiStatus
    {
        eUSI_SUCCESS = 0,
        eUSI_NOVALUE_ACCESSED = -500,
        eUSI_NO_DATA_AVAILABLE = -501,
        eUSI_DATATYPE_DOES_NOT_SUPPORT_FLAGS = -502,
        eUSI_ILLEGAL_DATATYPE = -503,
        eUSI_ILLEGAL_USE_OF_ENUM = -503,
        eUSI_ILLEGAL_USE_OF_FLAG = -504,
        eUSI_OUT_OF_MEMORY = -800,
        eUSI_INCOMPATIBEL_CLIENT_VERSION = -1000,
        eUSI_IS_IN_MALIGN_STATE = -1001,
        eUSI_ILLEGAL_TYPE_CONVERSION = -1002,
        eUSI_NOTIMPLEMENTED = -1003,
        eUSI_CANNOT_CREATE_ABS = -1004,
        eUSI_CANNOT_EVALUATE_ABS = -1005,
        eUSI_CANNOT_LOAD_USI_COMPONENT = -1006,
        eUSI_ILLEGAL_PARAMETER_VALUE = -1007,
        eUSI_TIMEOUT = -1008,
        eUSI_INVALID_OBJECT = -1010,
        eUSI_INVALID_STORE = -1011,
        eUSI_INVALID_INSTANCE = -1012,
        eUSI_INVALID_CONTAINER = -1013,
        eUSI_INVALID_ENTITY = -1014,
        eUSI_CONTAINER_NOT_CORRECT_DATATYPE = -1100,
        eUSI_CONTAINER_CONVERSION_FAILED = -1101,
        eUSI_CONTAINER_ILLEGAL_INDEX = -1102,
        eUSI_INSTLIST_ILLEGAL_INDEX = -1200,
        eUSI_STORE_ILLEGAL_INDEX = -1300,
        eUSI_STORE_HAS_NO_SHORT_DESCRIPTION = -1301,
        eUSI_STORE_IS_READONLY = -1302,
        eUSI_STORE_INSTANCE_DOES_NOT_EXIST = -1303,
        eUSI_STORE_ENTITY_DOES_NOT_EXIST = -1304,
        eUSI_STORE_CANNOT_CHANGE_PARAMETER = -1305,
        eUSI_CACHED_STORE = -1306,
        eUSI_STORE_INVALID_PROPERTY = -1307,
        eUSI_STORE_INVALID_PROPERTY_OPERATION = -1308,
        eUSI_STORE_NOT_MY_FILE = -1309,
        eUSI_STORE_DEFAULT_ERROR = -1333,
        eUSI_TRANSACTION_CANNOT_BEGIN = -1400,
        eUSI_TRANSACTION_CANNOT_ROLLBACK = -1401,
        eUSI_TRANSACTION_CANNOT_COMMIT = -1402,
        eUSI_TRANSACTION_ILLEGAL_NR = -1402,
        eUSI_INITIALIZE_UNDO_ERROR = -1403,
        eUSI_UNDO_STATE_ERROR = -1404,
        eUSI_PATH_INVALID = -1500,
        eUSI_PATH_NOT_AN_LVALUE = -1501,
        eUSI_PATH_WRITE_FAILED = -1502,
        eUSI_PATH_NOT_A_VALID_STORE = -1503,
        eUSI_PATH_MALIGN_INSTANCES = -1504,
        eUSI_PATH_ILLEGAL_FILTER = -1505,
        eUSI_PATH_FILTERING_FAILED = -1506,
        eUSI_INSTANCE_DOES_NOT_EXIST_ANYMORE = -1600,
        eUSI_INSTANCE_ATTRIBUTE_DOES_NOT_EXIST = -1601,
        eUSI_INSTANCE_CANNOT_CREATE_MATRIX = -1602,
        eUSI_INSTANCE_IS_NOT_A_MEASUREMENT = -1603,
        eUSI_ENTITY_LIST_ILLEGAL_INDEX = -1700,
        eUSI_ENTITY_NO_BASETYPE = -1800,
        eUSI_ENTITY_NO_SUPERTYPE = -1801,
        eUSI_ENTITY_NO_BASEATTRIBUTE = -1802,
        eUSI_ENTITY_ATTRIBUTE_DOES_NOT_EXIST = -1803,
        /// <summary>
        /// Same value as eUSI_ENTITY_ATTRIBUTE_DOES_NOT_EXIST, so a comparison against either name
        /// matches both.
        /// </summary>
        eUSI_ATTRIBUTE_DOES_NOT_EXIST = -1803,
        eUSI_ATTRIBUTE_IS_NOT_AN_ENUMERATION = -1804,
        eUSI_ATTRIBUTE_ILLEGAL_TYPE = -1805,
        eUSI_ENVIRONMENT_CANNOT_OPEN_STORE = -1900,
        eUSI_ENVIRONMENT_HAVE_OPEN_STORES = -1901,
        eUSI_ENVIRONMENT_NO_NOVALUE_FOR_TYPE = -1902,
        eUSI_ENVIRONMENT_UNKNOWN_STORENAME = -1903,
        eUSI_ENVIRONMENT_HAS_NO_PERSISTENT_KEY = -1904,
        eUSI_ENVIRONMENT_INVALID_IMPORT = -1905,
        eUSI_ENVIRONMENT_UNKNOWN_STORETYPE = -1906,
        eUSI_ENVIRONMENT_INVALID_STOREPARAM = -1907,
        eUSI_PERMISSION_DENIED = -1908,
        eUSI_MATRIX_IS_NOT_A_MEASUREMENT = -2000,
        eUSI_MATRIX_CHANNELNAME_IS_AMBIGUOUS = -2001,
        eUSI_BULK_SIZE_OVERFLOW = -2100,
        eUSI_BULK_CANNOT_GET_LENGTH = -2101,
        eUSI_BULK_CANNOT_DEDUCE_DATATYPE = -2102,
        eUSI_BULK_DOES_NOT_HAVE_A_UNIT = -2103,
        eUSI_BULK_CANNOT_SET_UNIT = -2104,
        eUSI_BULK_READ_FAILED = -2105,
        eUSI_BULK_WRITE_FAILED = -2106,
        eUSI_BULK_NO_DATA_AVAILABLE = -2107,
        eUSI_DIALOG_CANCELED = -3001,
        eUSI_DIALOG_ERROR = -3002,
        eUSI_PLUGIN_OCX_IS_MALIGN = -3100,
        /// <summary>
        /// Anchors the block of codes that carry the eUSI_UDS_ prefix, which runs from -4000 down
        /// to -4200.
        /// </summary>
        eUSI_UDS_ERROR_BASE = -4000,
        eUSI_UDS_GLOBAL_ERROR = -4100,
        eUSI_UDS_ILLEGAL_HANDLE = -4101,
        eUSI_UDS_ILLEGAL_INDEX = -4102,
        eUSI_UDS_MODEL_MISMATCH = -4103,
        eUSI_UDS_SERVER_ERROR = -4104,
        eUSI_UDS_UNKNOWN_USER = -4105,
        eUSI_UDS_ROLLBACK_ERROR = -4106,
        eUSI_UDS_ILLEGAL_KEY = -4107,
        eUSI_UDS_ATTRIB_NOT_FOUND = -4108,
        eUSI_UDS_NOT_NUMERIC = -4109,
        eUSI_UDS_ILLEGAL_TYPE = -4110,
        eUSI_UDS_VAR_NOT_FOUND = -4111,
        eUSI_UDS_ENTITY_NOT_FOUND = -4112,
        eUSI_UDS_ILLEGAL_CONFIG = -4113,
        eUSI_UDS_ILLEGAL_TRANSNR = -4114,
        eUSI_UDS_ILLEGAL_UNIT = -4115,
        eUSI_UDS_ILLEGAL_ERROR_NR = -4116,
        eUSI_UDS_CANCELED_BY_USER = -4117,
        eUSI_UDS_NO_MEASUREMENT = -4118,
        eUSI_UDS_NO_MEAQUANTITY = -4119,
        eUSI_UDS_NO_DIADEM_CHANNEL = -4120,
        eUSI_UDS_NO_INSTANCE = -4121,
        eUSI_UDS_NOT_IMPLEMENTED = -4122,
        eUSI_UDS_NAME_TOO_LONG = -4123,
        eUSI_UDS_STORE_ERROR = -4124,
        eUSI_UDS_INTERFACE_ERROR = -4125,
        eUSI_UDS_PMAT_ERROR = -4126,
        eUSI_UDS_ILLEGAL_QUANTITY = -4127,
        eUSI_UDS_MISSING_OPTION = -4128,
        eUSI_UDS_READONLY = -4129,
        eUSI_UDS_ILLEGAL_FILTER = -4130,
        eUSI_UDS_NO_INDEPENDENT_QUANTITY = -4131,
        eUSI_UDS_ILLEGAL_ATTRIB_NAME = -4133,
        eUSI_UDS_FILE_ERROR = -4200,
        eUSI_UDS_ILLEGAL_PARAM = -4131,
        /// <summary>
        /// -2147483647 is int.MinValue + 1, far below every other code, so it cannot collide with
        /// any of the grouped blocks.
        /// </summary>
        eUSI_UNKNOWN = -2147483647
    }

    /// <summary>
    /// Sequential layout keeps begin, end and storage_end in declaration order, each pointer-sized,
    /// so reordering, retyping or adding fields changes the layout that the native side reads.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct tUsiString
    {
        /// <summary>
        /// Marshaled as a pointer to a null-terminated UTF-16 string; when the struct is read back,
        /// the text ends at the terminator, while end and storage_end remain raw IntPtr values that
        /// the marshaler does not interpret.
        /// </summary>
        [MarshalAs(UnmanagedType.LPWStr)]
        public string begin;
        public IntPtr end;
        public IntPtr storage_end;
    }

    /// <summary>
    /// Tags mix decimal and hex and leave gaps: 0x17 and 0x18 are 23 and 24, eTimeUsi is 30,
    /// eInstanceUsi is 40, so eStoreUsi at 0x29 (41) directly follows it, and the four client types
    /// 0x65 to 0x68 are 101 to 104.
    /// </summary>
    public enum tUsiType
    {
        eNoTypeUsi = 0,
        eInt8Usi = 1,
        eInt16Usi = 2,
        eInt32Usi = 3,
        eInt64Usi = 4,
        eUInt8Usi = 5,
        eUInt16Usi = 6,
        eUInt32Usi = 7,
        eUInt64Usi = 8,
        eFloat32Usi = 9,
        eFloat64Usi = 10,
        eStringUsi = 0x17,
        eEnumUsi = 0x18,
        eTimeUsi = 30,
        eInstanceUsi = 40,
        eStoreUsi = 0x29,
        eClientType01Usi = 0x65,
        eClientType02Usi = 0x66,
        eClientType03Usi = 0x67,
        eClientType04Usi = 0x68
    }
}
