/*
 * Maps the int codes returned by the native libraries to names. 0 is OK, -1 is a generic error,
 * -20001 to -20036 are general errors, -21001 to -21014 are player errors and -22001 and -22002
 * are log errors.
 */
namespace Soft.SDK
{
    public class clsError
    {

        /// <summary>
        /// Callers compare results against OK. Because the underlying type is int, a native code
        /// with no name here still converts and prints as its number.
        /// </summary>
        public enum  Net_Error:int
        {
            OK= 0,
            NPSDK_ERROR= -1,
             NPSDK_ERR_NOT_SUPPORT= -20001,
            NPSDK_ERR_NOT_IMPL= -20002,
            NPSDK_ERR_NOT_INIT= -20003,
            /// <summary>
            /// -20005 is listed before -20004; declaration order has no effect on the values.
            /// </summary>
            NPSDK_ERR_NOT_ENOUGH_MEM= -20005,
            NPSDK_ERR_NOT_ENOUGH_ID= -20004,
            NPSDK_ERR_INVALID_ID= -20006,
            NPSDK_ERR_INVALID_NAME= -20007,
            NPSDK_ERR_INVALID_PARARM= -20008,
            NPSDK_FILE_NOFIND= -20009,
            NPSDK_ISFINDING= -20010,
            NPSDK_NOMOREFILE= -20011,
            NPSDK_FILE_EXCEPTION= -20012,
            NPSDK_ERR_URLPATH= -20013,
            NPSDK_ERR_EXISTKEY= -20014,
            NPSDK_ERR_NO_OBJECT= -20015,
            NPSDK_ERR_OSD_SETTEXT= -20016,
            NPSDK_ERR_OSD_TYPE= -20017,
            NPSDK_ERR_OSD_SHOW= -20018,
            NPSDK_ERR_DEFAULTPORT= -20019,
            NPSDK_ERROR_LOGIN= -20020,
            NPSDK_NOMOREDATA= -20021,
            NPSDK_ERR_SET_PASSWORD= -20022,
            NPSDK_ERR_NO_KEY= -20023,
            NPSDK_ERR_NO_VALUE= -20024,
            NPSDK_ERR_FUNCTION_NOT_IMPLEMENTED= -20025,
            NPSDK_ERR_CREATE_HANDLE= -20026,
            NPSDK_ERR_EVENT_RESUBSCRIBE= -20027,
            NPSDK_ERR_END_OF_FILE= -20028,
            NPSDK_ERR_NO_HANDLE= -20029,
            NPSDK_ERR_NULL_OBJECT= -20030,
            NPSDK_ERR_FIRST_NOT_IFRAME= -20031,
            NPSDK_ERR_UNSUPPORTED_PLATFORM= -20032,
            NPSDK_ERR_BUFFER_TOO_SMALL= -20033,
            NPSDK_ERR_UNKNOWN_SERVICE= -20034,
            NPSDK_ERR_NO_PRIVILEGE = -20035,
            NPSDK_ERR_VIEW_NUM = -20036,
            NPSDK_ERR_PLAY_HD= -21001,
            NPSDK_ERR_PLAY_NEED_SLICES= -21002,
            NPSDK_ERR_PLAY_FULL_SILCES= -21003,
            NPSDK_ERR_PLAY_INPUT_SLICES_CB= -21004,
            NPSDK_ERR_PLAY_INVALID_CMD= -21005,
            /// <summary>
            /// -21007 is also NPSDK_ERR_PLAY_INVALID_CB_MODE. The two names compare equal, and
            /// Enum.ToString may return either one.
            /// </summary>
            NPSDK_ERR_PLAY_INVALID_CMD_MATCH =-21007,
            NPSDK_ERR_PLAY_INVALID_SPEED= -21006,
            NPSDK_ERR_PLAY_INVALID_CB_MODE= -21007,
            NPSDK_ERR_PLAY_IS_RELEASED= -21008,
            NPSDK_ERR_PLAY_THREAD_STOP= -21009,
            NPSDK_ERR_PLAY_REOPEN= -21010,
            NPSDK_ERR_PLAY_OPEN_AUDIO= -21011,
            NPSDK_ERR_PLAY_START_AUDIO= -21012,
            NPSDK_ERR_PLAY_STOP_AUDIO= -21013,
            NPSDK_ERR_PLAY_VIDEO_INFO= -21014,
            NPSDK_ERR_LOG_UNKNOWTYPE= -22001,
            NPSDK_ERR_LOG_DATA= -22002
        }
    }
}
