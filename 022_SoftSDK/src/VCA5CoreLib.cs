/*
 * Declares P/Invoke bindings to the native VCA5Lib.dll video-analysis library, along with the
 * constants and structs that pass through those calls. VCA5_MakeVersion builds the version word
 * for VCA5Init, and MakeImageSize packs frame dimensions into one unsigned value. Engines are
 * addressed by a uint id that is shared by VCA5Open, VCA5Process, VCA5Control and VCA5Close. Many
 * structs hold arrays that stay null until their Init method runs, and the ByValArray fields
 * expect arrays of the declared length.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Soft.SDK
{
 public   class VCA5CoreLib
    {
        /// <summary>
        /// Sizes the objects array that VCA5_PACKET_OBJECTS.Init allocates.
        /// </summary>
        public const int VCA5_APP_MAX_NUM_OBJECT = 100;
        public const int VCA5_APP_MAX_NUM_EVENT = 50;
        public const int VCA5_APP_MAX_STR_LEN = 256;
        public const int VCA5_APP_MAX_NUM_COUNTER_OUT = 20;//最大检测限制线个数20

        // Counter line asyn event maximum counts
        public const int VCA5_APP_MAX_NUM_COUNTLINE_EVENT = 20;

        public const int VCA5_MAX_RESERVED_LICENSE_INFO = 16;
        public const int VCA5_MAX_RESERVED_HWGUID_INFO = 16; //硬件信息

        public const int VCA5_MAX_RESERVED_SYSTEM_INFO = 16;
        public const int VCA5_MAX_RESERVED_ENGINE_INFO = 16; //引擎信息
        public const int VCA5_MAX_RESERVED_ENGINE_PARAM = 16;
        public const int VCA5_MAX_RESERVED_RULE = 16;
        public const int VCA5_MAX_RESERVED_INFO = 16;
        /// <summary>
        /// Also serves as the 12-bit shift in MakeImageSize and as the length of
        /// VCA5_LICENSE_INFO.reserved.
        /// </summary>
        public const int VCA5_MAX_RESERVED_TRACKERPARAMS = 12;
        public const int VCA5_MAX_STR_LEN = 256; // 最大匹配字符串

        public const int VCA5_MAX_NUM_RULES = 600; // 允许的最大规则数
        public const int VCA5_MAX_NUM_ZONES = 40; // 允许的最大区域数
        public const int VCA5_MAX_NUM_ZONE_POINTS = 40; // 一个区域里最多允许的点数
        public const int VCA5_MAX_NUM_COUNTERS = 20; //计数器最大数
        public const int VCA5_MAX_NUM_SUBCOUNTERS = 20; //子计数器最大数
        /// <summary>
        /// Sizes trailPoints in VCA5_TRAIL.Init.
        /// </summary>
        public const int VCA5_MAX_NUM_TRAIL_POINTS = 20;//游动目标分析最大点数
        public const int VCA5_MAX_NUM_CLSOBJECTS = 20;
        /// <summary>
        /// Evaluates to 50 * 1024 = 51200.
        /// </summary>
        public const int VCA5_MAX_OUTPUT_BUF_SIZE = 50 * 1024;


        public const int VCA5_MAX_LICENSE_DESC_LEN = 256;
        public const int VCA5_MAX_NUM_OBJECTS = 50; //最大目标数
        public const int VCA5_MAX_NUM_LICENSE = 64; //最大许可证个数
        public const int VCA5_MAX_NUM_ENGINE = 128; //最大引擎数


        /// <summary>
        /// 4095 is 0xFFF, twelve low bits set, and MakeImageSize uses it as a 12-bit mask.
        /// </summary>
        public const int VCA5_ID_ALL = 4095;
        public const int VCA5_ID_INVALID = 30000;//无效的错误报出ID
        public const int VCA5_MAX_ERROR_CODE_MSG_LENGTH = 128; //错误消息最大长度
        public const int VCA5_MAX_SESSION_LENGTH = 64;

        public const int VCA5_VIDEO_FORMAT_NTSC_M = 1;
        public const int VCA5_VIDEO_FORMAT_PAL_B = 2;

        //颜色Enum
        public const int VCA5_COLOR_FORMAT_RGB24 = 0x11;
        public const int VCA5_COLOR_FORMAT_RGB16 = 0x22;
        public const int VCA5_COLOR_FORMAT_RGB15 = 0x33;
        public const int VCA5_COLOR_FORMAT_YUY2 = 0x44;
        public const int VCA5_COLOR_FORMAT_UYVY = 0x55;
        public const int VCA5_COLOR_FORMAT_Y8 = 0x66;
        public const int VCA5_COLOR_FORMAT_YV12 = 0xAA;

        //方位enum
        public const int VCA5_IMAGE_ROTATE_00 = 0;
        public const int VCA5_IMAGE_ROTATE_90 = 1;
        public const int VCA5_IMAGE_ROTATE_180 = 2;
        public const int VCA5_IMAGE_ROTATE_270 = 3;

        //im图象格式enum
        public const int VCA5_IMAGE_FRAME_AUTO = 0;
        public const int VCA5_IMAGE_FRAME_INTERLACE = 1;
        public const int VCA5_IMAGE_FRAME_PROGRESS = 2;

        //矫正状态enum
        public const int VCA5_CALIB_STATUS_CALIBRATED = 2;

        /// <summary>
        /// QueryInfo indices count up from this base. GETHWGUID and GETHWGUIDUSN both resolve to
        /// 1025, so the engine cannot tell them apart.
        /// </summary>
        public const int VCA5_QR_BASE = 1024; /* starting value of the QueryInfo idx values */
        public const int VCA5_QR_GETHWGUID = (VCA5_QR_BASE + 1); /* returns VCA5_GuidInfo structure */
        public const int VCA5_QR_GETHWGUIDUSN = (VCA5_QR_BASE + 1); /* returns VCA5_GuidInfo structure */
        public const int VCA5_QR_GETHWGUIDOPEN = (VCA5_QR_BASE + 2); /* returns VCA5_GuidInfo structure */


        public const int VCA5_CMD_SETENGINEPARAMS = 1;
        //以下参数是统一控制命令
        public const int VCA5_CMD_BASE = 256;
        public const int VCA5_CMD_SETZONE		= 257;		// Set zone
        public const int VCA5_CMD_CLEARZONE	= 258;		// Clear zone
        public const int VCA5_CMD_SETRULE		= 259;		// Set rule
        public const int VCA5_CMD_CLEARRULE	= 260;		// Clear rule
        public const int VCA5_CMD_SETSYNCTIME	= 262;		// Set synctime
        public const int VCA5_CMD_SETCOUNTER	= 263;		// Set counter
        public const int VCA5_CMD_CLEARCOUNTER	= 264; 		// Clear Counter
        public const int VCA5_CMD_SETCOUNTERRES= 266;		// Set counter result

        public const int VCA5_CMD_SETCALIBPARAMS	= 267;		// Set CalibParams

        public const int VCA5_CMD_SETOBJECT	    = 269; 		// Set Classification Object
        public const int VCA5_CMD_CLEAROBJECT	= 270;		// Clear Classification Object

        public const int VCA5_CMD_SETMETAFMT	= 271;	// Sets meta format

        public const int VCA5_CMD_SETRETRIGTIME= 272;		// Set retrigger mode & retrigger time
        public const int VCA5_CMD_GETVERSIONINFO	= 273;
        public const int VCA5_CMD_GETCOUNTERRES= 274;
        public const int VCA5_CMD_SETTAMPERPARAMS	= 275;		// Set tamper params
        public const int VCA5_CMD_SETBIAPARAMS	= 276;		// Set bia params
        public const int VCA5_CMD_SETSTABENABLE	= 277;		// Set image stabilization enabled	or disabled

        public const int VCA5_CMD_SETINHIBIT	=282;


        //注意GET命令
        public const int VCA5_CMD_GETZONE        = 336; // Get zone
        public const int VCA5_CMD_GETRULE      = 337;// Get rule
        public const int VCA5_CMD_GETCOUNTER    = 338;// Get counter
        public const int VCA5_CMD_GETOBJECT       = 339;// Get classification object
        public const int VCA5_CMD_GETMETAFMT	= 341;	// Gets meta format

        public const int VCA5_CMD_GETRETRIGTIME= 342;		// Get retrigger mode & retrigger time

        public const int VCA5_CMD_GETTAMPERPARAMS	= 343;		// Get tamper params

        public const int VCA5_CMD_GETSTABENABLE	= 346;		// Get image stabilization enabled or disabled
        public const int VCA5_CMD_GETCALIBPARAMS	= 347;		// Get CalibParams

        /// <summary>
        /// 256 + 25 = 281, which falls between SETSTABENABLE (277) and SETINHIBIT (282).
        /// </summary>
        public const int VCA5_CMD_SETTRACKERPARAMS = VCA5_CMD_BASE+25;

        /// <summary>
        /// 256 + 1024 + 0 = 1280, and LOADCFGXML is 1281. Both sit well above the other command
        /// codes.
        /// </summary>
        public const int VCA5_CMD_SAVECFGXML	= VCA5_CMD_BASE + 1024+0;	// Parameters: const char *
        public const int VCA5_CMD_LOADCFGXML	= VCA5_CMD_BASE + 1024+1;	// Parameters: const char *

        public const int VCA5_CMD_SETSCENECHANGEPARAMS= 290;


        /// <summary>
        /// A bare file name, so Windows resolves it through the normal DLL search order.
        /// </summary>
        const string DllName = "VCA5Lib.dll";
        /*===============================*/
        /* 1. Function prototype              */
        /*===============================*/
        [DllImport(DllName)]
        public static extern bool VCA5CreateInstance(ref IntPtr pUnknown);

        //获取硬件的guid号码
        [DllImport(DllName, EntryPoint = "VCA5QueryInfo")]
        public static extern bool VCA5QueryInfoPCGUID(uint ulQueryInfoCmd, uint ulIn, ref VCA5_HWGUID_INFO pOut);
        /// <summary>
        /// Binds the same VCA5QueryInfo export as VCA5QueryInfoPCGUID. This form takes a raw output
        /// pointer, so the caller allocates and reads the result, whereas the PCGUID form marshals
        /// a VCA5_HWGUID_INFO by reference.
        /// </summary>
        [DllImport(DllName)]
        public static extern bool VCA5QueryInfo(uint ulQueryInfoCmd, uint ulIn, IntPtr pOut);


        //带版本号和校验的初始化方式：
        //例如：指定版本校检，VCA5Init(VCA5_MakeVersion(5, 0, 0));
        //无条件初始化：VCA5Init(0)
        [DllImport(DllName)]
        public static extern bool VCA5Init(uint ulVersion);


        /// <summary>
        /// The IntPtr overload lets the caller pass a block of several licenses marshalled by hand,
        /// with ulLiceseCnt giving the count. The ref overload below passes a single
        /// VCA5_LICENSE_INFO.
        /// </summary>
        [DllImport(DllName)]
        public static extern bool VCA5Activate(uint ulLiceseCnt, IntPtr pVCA5LicenseInfos);
        [DllImport(DllName)]
        public static extern bool VCA5Activate(uint ulLiceseCnt, ref VCA5_LICENSE_INFO pVCA5LicenseInfos);


        //获取License数量和引擎数量
        [DllImport(DllName)]
        public static extern bool VCA5GetSystemInfo(ref VCA5_SYSTEM_INFO pVCA5SystemInfo);

        /// <summary>
        /// The engine info comes back through a raw pointer, so the caller owns the buffer and its
        /// conversion.
        /// </summary>
        [DllImport(DllName)]
        public static extern bool VCA5GetEngineInfo(uint ulEngId, IntPtr pEngineInfo);

        /// <summary>
        /// Call Init on pEngineParam first, so ucLicenseId and reserved have the 64 and 13 entries
        /// the marshaller expects.
        /// </summary>
        [DllImport(DllName)]
        public static extern bool VCA5Open(uint ulEngId, ref VCA5_ENGINE_PARAMS pEngineParam);

        /// <summary>
        /// uiLengthResult is passed by reference, so the native side can both read it and write it
        /// back. pImage and pResult are raw buffers owned by the caller.
        /// </summary>
        [DllImport(DllName)]
        public static extern bool VCA5Process(uint ulEngId, IntPtr pImage, ref VCA5_TIMESTAMP pTimestamp, ref Int32 uiLengthResult, IntPtr pResult);

        /// <summary>
        /// The four parameters are untyped pointers, and their meaning depends on ulVCA5Cmd.
        /// </summary>
        [DllImport(DllName)]
        public static extern bool VCA5Control(uint ulEngId, uint ulVCA5Cmd, IntPtr ulParam0, IntPtr ulParam1, IntPtr ulParam2, IntPtr ulParam3);

        /// <summary>
        /// Binds the same export as VCA5Control but passes the first parameter as a plain uint
        /// instead of a pointer.
        /// </summary>
        [DllImport(DllName, EntryPoint = "VCA5Control")]
        public static extern bool VCA5ControlEx(uint ulEngId, uint ulVCA5Cmd, uint index, IntPtr ulParam1, IntPtr ulParam2, IntPtr ulParam3);

        [DllImport(DllName, EntryPoint = "VCA5Close")]
        public static extern bool VCA5Close(uint ulEngId);

        /// <summary>
        /// Call Init on pEcode first, so AuxMsg and SessionName have 128 and 64 entries.
        /// </summary>
        [DllImport(DllName)]
        public static extern bool VCA5GetLastErrorCode(ref VCA5_ERROR_CODE_ITEM pEcode);

        /// <summary>
        /// Puts a in bits 16–31, b in bits 8–15 and c in bits 0–7. For example (5,0,0) gives
        /// 0x00050000 = 327680 and (5,1,2) gives 0x00050102. The masks drop overflow, so b = 256
        /// contributes 0.
        /// </summary>
        public static uint VCA5_MakeVersion(uint a, uint b, uint c) 
        {       
            uint ver = 0;
            ver = ((a << 16) & 0xFFFF0000) |
                ((b << 8) & 0xFF00) |
                 (c & 0xFF);
            return ver;
        }
        /// <summary>
        /// Keeps the low 12 bits of w in bits 0–11 and the low 12 bits of h in bits 12–23. For
        /// example 704×576 gives 704 | (576 &lt;&lt; 12) = 704 + 2359296 = 2360000. A side of 4096
        /// or more wraps, so 4096 becomes 0.
        /// </summary>
        static public uint MakeImageSize(int w, int h)
        {
            return (uint)(((w) & VCA5_ID_ALL) | (((h) & VCA5_ID_ALL) << VCA5_MAX_RESERVED_TRACKERPARAMS));
        }

        /// <summary>
        /// One tracked object. The trail's point array starts null until Init runs.
        /// </summary>
        public struct VCA5_PACKET_OBJECT
        {
            public Int32 ulId;//目标的标识符

            public Int32 ulCalibHeight; //Calibrated height 高度
            public Int32 ulCalibSpeed; //Calibrated speed 速度
            public Int32 ulCalibArea; //Calibrated area 面积

            public Int32 iClassificationId;
            public VCA5_RECT bBox;
            public VCA5_TRAIL trail;
            public Int32 ulFlags; //提取的目标的标志

            //初始化结构
            public void Init()
            {
                
                bBox = new VCA5_RECT();
                trail = new VCA5_TRAIL();

                // trail is a struct, so Init has to run after the assignment above. Reassigning
                // trail afterwards would bring back a null trailPoints.
                trail.Init();
            }
        };

        /// <summary>
        /// Holds up to 100 tracked objects after Init.
        /// </summary>
        public struct VCA5_PACKET_OBJECTS
        {
            public Int32 ulTotalObject;
            public VCA5_PACKET_OBJECT[] objects;

            public void Init()
            {
                
                // Only the outer array is allocated here. Each element's trail.trailPoints stays
                // null until that element's own Init is called.
                objects = new VCA5_PACKET_OBJECT[VCA5_APP_MAX_NUM_OBJECT]; //100
            }
        };

       



        /// <summary>
        /// ToRect widens the four 16-bit fields to int for System.Drawing.Rectangle, using w and h
        /// as width and height.
        /// </summary>
        public struct VCA5_RECT    //RECT 4个值每个值16位(一个short)
        {
            public UInt16 x;
            public UInt16 y;
            public UInt16 w;
            public UInt16 h;

            public Rectangle ToRect() {
                return new Rectangle(x, y, w, h);
            }
        };


        /// <summary>
        /// Holds up to 20 trail points once Init has run.
        /// </summary>
        public struct VCA5_TRAIL
        {
            public UInt16 usNumTrailPoints;
            public VCA5_POINT[] trailPoints; 
            public void Init()
            {
               
                trailPoints = new VCA5_POINT[VCA5_MAX_NUM_TRAIL_POINTS];
            }

        }; 

        public   struct VCA5_POINT
        {
            public  UInt16 x;
            public  UInt16 y;
        };




        /// <summary>
        /// One classification object: its id, area bounds, speed bounds and a 256-character name.
        /// </summary>
        public struct VCA5_CLSOBJECT
        {
            public short sClsObjectId;

            public VCA5_RULE_AREA tAreaSetting;

            public VCA5_RULE_SPEED tSpeedSetting;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = VCA5_APP_MAX_STR_LEN)]
            public char[] szClsObjectname;

            /// <summary>
            /// Must run before FromIntPtr. Otherwise szClsObjectname is null and reading its Length
            /// throws NullReferenceException.
            /// </summary>
            public void Init()
            {
                szClsObjectname = new char[VCA5_APP_MAX_STR_LEN];
            }

            //从指针赋结构
            public unsafe void FromIntPtr(IntPtr buffer)
            {
                // Reads a little-endian block: a 2-byte id, then area low/up and speed low/up at 2
                // bytes each, then one byte per name character. That is 10 + 256 = 266 bytes after
                // Init, and buffer must hold at least that many.
                byte* pb = (byte*)(void*)buffer;
                int index = 0;
                // The low byte comes first. pb[0]=0x34 and pb[1]=0x12 give 0x1234.
                sClsObjectId = (short)(((pb[index + 1] << 8) | pb[index]));
                index += 2;
                tAreaSetting = new VCA5_RULE_AREA();
                tAreaSetting.usAreaLo = (ushort)(((pb[index + 1] << 8) | pb[index]));
                index += 2;
                tAreaSetting.usAreaUp = (ushort)(((pb[index + 1] << 8) | pb[index]));
                index += 2;
                tSpeedSetting = new VCA5_RULE_SPEED();
                tSpeedSetting.usSpeedLo = (ushort)(((pb[index + 1] << 8) | pb[index]));
                index += 2;
                tSpeedSetting.usSpeedUp = (ushort)(((pb[index + 1] << 8) | pb[index]));
                index += 2;          
                // Each byte widens straight to a char, so names come through as U+0000 to U+00FF.
                // The loop length follows the array length, not a terminator.
                for (int i = 0; i < szClsObjectname.Length; i++)
                {
                    szClsObjectname[i] = (char)pb[index];
                    index += 1;
                }
            }
        };

        //That's VCA5_LICENSE_INFO 许可证信息
        public struct VCA5_LICENSE_INFO
        {
            public string szUSN;
            public string szLicense;
            public string szDrvDllPath;
            public Int32 nLicenseID;
            public uint ulNumOfEngine;
            public uint ulFunction;
            public string szLicenseDesc;
            /// <summary>
            /// Sized by the tracker-params constant (12). Init allocates the same 12 entries.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = VCA5_MAX_RESERVED_TRACKERPARAMS)]
            public UInt32[] reserved;

            public void Init()
            {
                reserved = new UInt32[VCA5_MAX_RESERVED_TRACKERPARAMS];
            }
        };

        //That's VCA5_SYSTEM_INFO 系统信息
        public struct VCA5_SYSTEM_INFO
        {
            public UInt32 ulNumOfLicense;

            /// <summary>
            /// One engine count per license slot, 64 in all.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = VCA5_MAX_NUM_LICENSE)]
            public UInt32[] ulNumOfEngine;


            public UInt32 ulDllVersion;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = VCA5_MAX_RESERVED_SYSTEM_INFO)]
            public UInt32[] reserved;

            /// <summary>
            /// Call before VCA5GetSystemInfo, so both ByValArray fields have their declared
            /// lengths.
            /// </summary>
            public void Init()
            {
                ulNumOfEngine = new UInt32[VCA5_MAX_NUM_LICENSE];
                reserved = new UInt32[VCA5_MAX_RESERVED_SYSTEM_INFO];
            }
        };

        //That's VCA5_HWGUID_INFO
        public struct VCA5_HWGUID_INFO
        {
            public string szUSN;
            public string szGUID;

            public string szDrvDllPath;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = VCA5_MAX_RESERVED_HWGUID_INFO)]
            public UInt32[] reserved;

            public void Init()
            {
                // Pre-fills szUSN and szGUID with 1024 NUL characters and szDrvDllPath with 200.
                // reserved is left null.
                szUSN = new string((char)0,VCA5_QR_BASE);
                szGUID = new string((char)0, VCA5_QR_BASE);
                szDrvDllPath = new string((char)0, 200);
            }
        };

        //That's VCA5_ENGINE_PARAMS
        public struct VCA5_ENGINE_PARAMS
        {
            public UInt32 ulVideoFormat;
            public UInt32 ulColorFormat;
            public UInt32 ulImageSize;
            public UInt32 ulFrameRate100;          
            public UInt32 ulLicenseCnt;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = VCA5_MAX_NUM_LICENSE)]
            public UInt32[] ucLicenseId;

            /// <summary>
            /// 13 is a literal here and is matched by Init.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 13)]
            public UInt32[] reserved;

            public void Init()
            {
                ucLicenseId = new UInt32[VCA5_MAX_NUM_LICENSE];
                reserved = new UInt32[13];
            }
        };


        //That's VCA5_ERROR_CODE_ITEM 错误代码信息
        public struct VCA5_ERROR_CODE_ITEM
        {
            public int errorCode;
            public long timeStamp;            
            public int erserved;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = VCA5_MAX_ERROR_CODE_MSG_LENGTH)]
            public char[] AuxMsg;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = VCA5_MAX_SESSION_LENGTH)]
            public char[] SessionName;
            
            /// <summary>
            /// Allocates the two fixed-length character arrays before the struct is passed to
            /// VCA5GetLastErrorCode.
            /// </summary>
            public void Init()
            {
                AuxMsg = new char[VCA5_MAX_ERROR_CODE_MSG_LENGTH];
                SessionName = new char[VCA5_MAX_SESSION_LENGTH];               
            }
        };

        //矫正信息
        public struct VCA5_CALIB_INFO                           
        {								
         	public float fHeight;						/* 高度，单位cm */	
         	public float fTilt;							/* 弧度 */		
         	public float fRoll;							/* 弧度*/		
         	public float fFov;							/* 弧度*/		
         	/// <summary>
         	/// Compare against VCA5_CALIB_STATUS_CALIBRATED (2).
         	/// </summary>
         	public int calibrationStatus;					/* 校正状态 enum CalibrationStatus*/		
         	public uint ulHeightUnits;					/* 高度单位 */		
         	public uint ulSpeedUnits;					/* 速度单位 */	
         };

        public struct VCA5_ENGINE_INFO
        {
	         public uint ulLicenseNum;					/* License index */
	         public uint ulFeatureType;					/* Feature type */
	         public uint ulFunction;						/* 特殊功能配置 */
	        [MarshalAs(UnmanagedType.ByValArray, SizeConst = VCA5_MAX_LICENSE_DESC_LEN)]
            public char[] szLicenseDesc;	/* 特殊功能描述 */
       	    [MarshalAs(UnmanagedType.ByValArray, SizeConst = VCA5_MAX_RESERVED_ENGINE_INFO)]
            public uint[] reserved;
        };

        public struct VCA5_PACKET_BLOBMAP
        {
	        public Int32 ulWidth;
	        public Int32 ulHeight;
	        public Int32 ulMapAge;
	        /// <summary>
	        /// A raw pointer. The struct does not copy or free the data behind it.
	        /// </summary>
	        public IntPtr pBlobMap;
        };

     

        public struct VCA5_PACKET_HEADER       
        {
	        public int ulVCAStatus;
	        public int ulFrameId;
        };

        public struct VCA5_RULE_AREA
        {
	        public ushort usAreaLo;
	        public ushort usAreaUp;
        };

        public struct VCA5_RULE_SPEED
        {
	        public ushort usSpeedLo;
	        public ushort usSpeedUp;
        };

        public struct VCA5_SCENECHANGE_INFO
        {
        	public uint ulMode;
	        /// <summary>
	        /// Embedded inline, so its five uint fields sit directly after ulMode.
	        /// </summary>
	        public VCA5_TAMPER_INFO tTamper;
	        public uint ulDNColorEnabled;
	        public uint ulDNRimEnabled;
        };


        public struct VCA5_TAMPER_INFO
        {
        	public uint ulEnabled;
	        public uint ulAlarmTimeout;
	        public uint ulAreaThreshold;
	        public uint ulFiringThreshold;
            //自动光线
	        public uint ulLowLightEnabled;
        };

    

        /// <summary>
        /// A 64-bit value split into two 32-bit halves. The whole value is ((ulong)ulHighDateTime
        /// &lt;&lt; 32) | ulLowDateTime.
        /// </summary>
        public struct VCA5_TIMESTAMP
        {
	         public UInt32 ulLowDateTime;
	         public UInt32 ulHighDateTime;
        };

        public struct VCA5_TRACKERPARAMS
        {
	         public Int32 ulMinObjAreaPix;
	         public Int32 ulSecsToHoldOn;
	         /// <summary>
	         /// The b-prefixed fields are Int32 rather than bool, so each takes a 4-byte slot.
	         /// </summary>
	         public Int32 bAbObjEnabled;
	         public Int32 bMovObjEnabled;
	         public Int32 bAdvTraEnabled;
	         public Int32 bCntLineEnabled;
	         public Int32 bSmokeFireEnabled;
	         public Int32 ulDetectionPoint;
	         public Int32 ulMinGenFrames;
            /// <summary>
            /// No Init exists here, so the caller must set a 12-entry array before marshalling.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = VCA5_MAX_RESERVED_TRACKERPARAMS)]
	         public Int32[] reserved;
        };



    }
}
