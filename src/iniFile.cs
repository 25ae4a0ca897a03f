/*
 * Holds the application's settings in memory and moves them to and from an ini store through one
 * IniCtrl instance, grouped into the CONNECT, MSR, LOG, GRAPH and BOARD_VALUE sections.
 * ReadIniFile fetches each key as a string, passing the matching DEF_ constant alongside it, and
 * parses it into a typed property. WriteIniFile turns every setting property back into text with
 * ToString and stores it under the same key, so the key lists in the two methods must stay in step
 * whenever a setting is added. InitializeIniFile fills the same properties from the DEF_ constants
 * alone, without touching the store. The constructor must run first, because it allocates the
 * arrays the three methods index into. Failures are caught and reported as a false return, and
 * during a read strErrMsg names the group that failed.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlTypes;
using System.Windows.Forms.DataVisualization.Charting;
using SYRIREL;


namespace SensorShowEthernet
{
    internal class iniFile
    {
        /// <summary>
        /// Codes for numGraphType; they match the indexes of graphMax/graphMin and
        /// numGraphMax/numGraphMin, so index 0 holds the count limits and index 1 the frequency
        /// limits. DEF_GRAPH_TYPE "0" therefore selects GRAPH_TYPE_CNT.
        /// </summary>
        public static int GRAPH_TYPE_CNT = 0;
        public static int GRAPH_TYPE_FREQ = 1;

        /// <summary>
        /// Codes for numGraphYScale; DEF_GRAPH_Y_SCALE "1" equals GRAPH_Y_SCALE_MANUAL, so a fresh
        /// setup uses the stored min/max limits by value.
        /// </summary>
        public static int GRAPH_Y_SCALE_AUTO = 0;
        public static int GRAPH_Y_SCALE_MANUAL = 1;

        /// <summary>
        /// Codes for numGraphXScale; DEF_GRAPH_X_SCALE "0" equals GRAPH_X_SCALE_DATA, pairing with
        /// numGraphXPoint, while GRAPH_X_SCALE_TIME pairs with numGraphXTime.
        /// </summary>
        public static int GRAPH_X_SCALE_DATA = 0;
        public static int GRAPH_X_SCALE_TIME = 1;

        // iniファイルの書き込みに使用するセクション名／キー名
        private const string SEC_CONNECT = "CONNECT";
        private const string KEY_IP = "IP";
        private const string KEY_PORT = "port";
        public const string DEF_IP = "192.168.1.38";
        public const string DEF_PORT = "3780";

        private const string SEC_MSR = "MSR";
        private const string KEY_MSR = "measureTime";
        private const string KEY_INTERVAL = "interval";
        private const string KEY_INTEGRAL = "integral";
        private const string KEY_AVE = "average";
        /// <summary>
        /// Numeric defaults are kept as strings so ReadIniFile and InitializeIniFile can run them
        /// through the same Parse calls as stored text; each must parse as the target type (uint
        /// here) or InitializeIniFile returns false.
        /// </summary>
        public const string DEF_MSR = "100";
        public const string DEF_INTERVAL = "100000";
        public const string DEF_INTEGRAL = "1";
        public const string DEF_AVE = "1";

        private const string SEC_LOG = "LOG";
        private const string KEY_LOG_CHECK = "save";
        private const string KEY_LOG_FOLDER = "folder";
        /// <summary>
        /// Parsed with Boolean.Parse, which ignores case, so "FALSE" here and the "True"/"False"
        /// that bool.ToString writes both read back correctly.
        /// </summary>
        public const string DEF_LOG_CHECK = "FALSE";
        public const string DEF_LOG_FOLDER = "./";

        private const string SEC_GRAPH = "GRAPH";
        private const string KEY_GRAPH_TYPE = "graphType";
        private const string KEY_GRAPH_Y_SCALE = "graphYScale";
        private const string KEY_GRAPH_Y_CH = "graphYCh";
        private const string KEY_CNT_MAX = "cntMax";
        private const string KEY_CNT_MIN = "cntMin";
        private const string KEY_FREQ_MAX = "freqMax";
        private const string KEY_FREQ_MIN = "freqMin";
        private const string KEY_GRAPH_X_SCALE = "graphXScale";
        private const string KEY_GRAPH_X_POINT = "graphXPoint";
        private const string KEY_GRAPH_X_TIME = "graphXTime";
        private const string KEY_GRAPH_TIME = "graphTime";
        private const string KEY_SOLID_SIZE = "solidSize";
        private const string KEY_DIV_X = "divX";
        private const string KEY_DIV_Y = "divY";
        private const string KEY_TEXT_SIZE_Y = "textSizeY";
        private const string KEY_GRAPH_DISPLAY_CH1 = "graphDisplayCh1";
        private const string KEY_GRAPH_DISPLAY_CH2 = "graphDisplayCh2";
        private const string KEY_GRAPH_DISPLAY_CH3 = "graphDisplayCh3";
        private const string KEY_GRAPH_DISPLAY_CH4 = "graphDisplayCh4";
        private const string KEY_GRAPH_DISPLAY_CH5 = "graphDisplayCh5";
        private const string KEY_GRAPH_DISPLAY_CH6 = "graphDisplayCh6";
        private const string KEY_RED_CH1 = "redCh1";
        private const string KEY_GREEN_CH1 = "greenCh1";
        private const string KEY_BLUE_CH1 = "blueCh1";
        private const string KEY_RED_CH2 = "redCh2";
        private const string KEY_GREEN_CH2 = "greenCh2";
        private const string KEY_BLUE_CH2 = "blueCh2";
        private const string KEY_RED_CH3 = "redCh3";
        private const string KEY_GREEN_CH3 = "greenCh3";
        private const string KEY_BLUE_CH3 = "blueCh3";
        private const string KEY_RED_CH4 = "redCh4";
        private const string KEY_GREEN_CH4 = "greenCh4";
        private const string KEY_BLUE_CH4 = "blueCh4";
        private const string KEY_RED_CH5 = "redCh5";
        private const string KEY_GREEN_CH5 = "greenCh5";
        private const string KEY_BLUE_CH5 = "blueCh5";
        private const string KEY_RED_CH6 = "redCh6";
        private const string KEY_GREEN_CH6 = "greenCh6";
        private const string KEY_BLUE_CH6 = "blueCh6";
        public const string DEF_GRAPH_TYPE = "0";
        public const string DEF_GRAPH_Y_SCALE = "1";
        public const string DEF_GRAPH_Y_CH = "0";
        public const string DEF_GRAPH_X_SCALE = "0";
        public const string DEF_GRAPH_X_DATA = "25";
        public const string DEF_GRAPH_X_TIME = "2.5";
        public const string DEF_GRAPH_TIME = "100";
        public const string DEF_GRAPH_DISPLAY = "true";

        /// <summary>
        /// Message for the setting group ReadIniFile is parsing; it is overwritten before each
        /// group, so after a failed read it names the group that threw, and after a full read it is
        /// MSG_ERR_NONE. InitializeIniFile and WriteIniFile leave it unchanged.
        /// </summary>
        public string strErrMsg { get; set; }

        public string strIP { get; set; }
        /// <summary>
        /// Parsed with uint.Parse, so a stored negative value such as "-1" throws and ReadIniFile
        /// fails with MSG_ERR_PORT.
        /// </summary>
        public uint numPort { get; set; }
        public uint numMsrTime { get; set; }
        public uint numMsrInterval { get; set; }
        public uint numIntegral { get; set; }
        public uint numAve { get; set; }
        public bool blLogCheck { get; set; }
        public string strLogFolder { get; set; }

        public int numGraphType { get; set; }
        public int numGraphYScale { get; set; }
        public int numGraphYCh { get; set; }
        /// <summary>
        /// Two-element arrays indexed by graph type code; both are allocated in the constructor and
        /// must keep length 2 for the fixed loops in all three methods.
        /// </summary>
        public uint[] numGraphMax { get; set; }
        public uint[] numGraphMin { get; set; }
        public int numGraphXScale { get; set; }
        public uint numGraphXPoint { get; set; }
        public double numGraphXTime { get; set; }
        public int numGraphTime { get; set; }
        public int numGraphSolidSize { get; set; }
        public int numGraphDivX { get; set; }
        public int numGraphDivY { get; set; }
        public int numGraphTextSizeY { get; set; }
        /// <summary>
        /// Six entries, one per channel, all allocated in the constructor; the display flag and the
        /// three colour components for channel n sit at index n-1.
        /// </summary>
        public bool[] blGraphDisplay { get; set; }
        public int[] numGraphRed { get; set; }
        public int[] numGraphGreen { get; set; }
        public int[] numGraphBlue { get; set; }

        /// <summary>
        /// Key names for numGraphMax/numGraphMin in graph-type order; DEF_GRAPH_MAX and
        /// DEF_GRAPH_MIN below must keep the same order.
        /// </summary>
        private readonly string[] graphMax = { KEY_CNT_MAX, KEY_FREQ_MAX };
        private readonly string[] graphMin = { KEY_CNT_MIN, KEY_FREQ_MIN };
        /// <summary>
        /// Defaults per graph type: count limits 10000 to 65535 at index 0, frequency limits 100 to
        /// 655 at index 1. These are readonly instance fields, not const, because C# arrays cannot
        /// be const.
        /// </summary>
        public readonly string[] DEF_GRAPH_MAX = { "65535", "655" };
        public readonly string[] DEF_GRAPH_MIN = { "10000", "100" };
        public readonly string DEF_GRAPH_SOLID_SIZE = "2";
        public readonly string DEF_GRAPH_DIV_X = "4";
        public readonly string DEF_GRAPH_DIV_Y = "5";
        public readonly string DEF_GRAPH_TEXT_SIZE_Y = "8";
        /// <summary>
        /// Per-channel key names; each array has six entries matching the loop bound of 6 used
        /// everywhere, so a seventh channel needs a key, a default and a larger array in the
        /// constructor.
        /// </summary>
        private readonly string[] graphDisplay = { KEY_GRAPH_DISPLAY_CH1, KEY_GRAPH_DISPLAY_CH2, KEY_GRAPH_DISPLAY_CH3, KEY_GRAPH_DISPLAY_CH4, KEY_GRAPH_DISPLAY_CH5 ,KEY_GRAPH_DISPLAY_CH6};
        private readonly string[] graphRed = { KEY_RED_CH1, KEY_RED_CH2, KEY_RED_CH3, KEY_RED_CH4, KEY_RED_CH5, KEY_RED_CH6 };
        private readonly string[] graphGreen = { KEY_GREEN_CH1, KEY_GREEN_CH2, KEY_GREEN_CH3, KEY_GREEN_CH4, KEY_GREEN_CH5, KEY_GREEN_CH6 };
        private readonly string[] graphBlue = { KEY_BLUE_CH1, KEY_BLUE_CH2, KEY_BLUE_CH3, KEY_BLUE_CH4, KEY_BLUE_CH5, KEY_BLUE_CH6 };
        /// <summary>
        /// Default RGB components by channel, read column-wise: channel 1 is (0, 0, 255), channel 2
        /// is (0, 255, 0), channel 6 is (255, 0, 255).
        /// </summary>
        public readonly string[] DEF_GRAPH_RED = { "0", "0", "255", "0", "255" , "255"};
        public readonly string[] DEF_GRAPH_GREEN = { "0", "255", "0", "255", "255", "0" };
        public readonly string[] DEF_GRAPH_BLUE = { "255", "0", "0", "255", "0","255" };

        /// <summary>
        /// Settings under BOARD_VALUE are stored as int or string, unlike the uint-typed CONNECT
        /// and MSR values; DEF_BOARD_TINT "13500000" still fits in int.
        /// </summary>
        private const string SEC_BOARD_VALUE = "BOARD_VALUE";
        private const string KEY_BOARD_TAB_VISIBLE = "board_tab_visible";
        private const string KEY_BOARD_IP = "board_ip";
        private const string KEY_BOARD_GATEWAY = "board_gateway";
        private const string KEY_BOARD_SUBNET = "board_subnet";
        private const string KEY_BOARD_PORT = "board_port";
        private const string KEY_BOARD_TCOL = "board_tcol";
        private const string KEY_BOARD_TGATE = "board_tgate";
        private const string KEY_BOARD_NSUM = "board_nsum";
        private const string KEY_BOARD_TINT = "board_tint";
        private const string KEY_BOARD_TGATES = "board_tgates";
        public const string DEF_BOARD_TAB_VISIBLE = "false";
        public const string DEF_BOARD_IP = "192.168.1.38";
        public const string DEF_BOARD_GATEWAY = "192.168.1.1";
        public const string DEF_BOARD_SUBNET = "255.255.255.0";
        public const string DEF_BOARD_PORT = "3780";
        public const string DEF_BOARD_TCOL = "0";
        public const string DEF_BOARD_TGATE = "1350";
        public const string DEF_BOARD_NSUM = "1";
        public const string DEF_BOARD_TINT = "13500000";
        public const string DEF_BOARD_TGATES = "1350";
        public bool blBoardTabVisible { get; set; }
        public string strBoardIP { get; set; }
        public string strBoardGateway { get; set; }
        public string strBoardSubnet { get; set; }
        public int numBoardPort { get; set; }
        public int numBoardTCol { get; set; }
        public int numBoardTGate { get; set; }
        public int numBoardNSum { get; set; }
        public int numBoardTInt { get; set; }
        public int numBoardTGateS { get; set; }

        /// <summary>
        /// Messages assigned to strErrMsg; MSG_ERR_OTHER is used for the integral setting, and
        /// MSG_ERR_GRAPH_SET covers all graph type, Y-scale and X-scale keys together.
        /// </summary>
        public const string MSG_ERR_NONE = "エラーはありません。";
        public const string MSG_ERR_IP = "IPの設定に失敗しました。";
        public const string MSG_ERR_PORT = "ポートの設定に失敗しました。";
        public const string MSG_ERR_MSR_TIME = "測定時間の設定に失敗しました。";
        public const string MSG_ERR_MSR_INTERVAL = "測定間隔の設定に失敗しました。";
        public const string MSG_ERR_AVE = "平均回数の設定に失敗しました。";
        public const string MSG_ERR_LOG_CHECK = "ログ保存チェックの設定に失敗しました。";
        public const string MSG_ERR_LOG_FOLDER = "ログフォルダの設定に失敗しました。";
        public const string MSG_ERR_GRAPH_SET = "グラフ表示の設定に失敗しました。";
        public const string MSG_ERR_GRAPH_TIME = "グラフ更新間隔の設定に失敗しました。";
        public const string MSG_ERR_GRAPH_DISPLAY = "チャネル別グラフ表示の設定に失敗しました。";
        public const string MSG_ERR_GRAPH_SOLID_SIZE = "グラフの線の太さの設定に失敗しました。";
        public const string MSG_ERR_GRAPH_DIV_X = "グラフのX軸補助目盛分割数の設定に失敗しました。";
        public const string MSG_ERR_GRAPH_DIV_Y = "グラフのY軸補助目盛分割数の設定に失敗しました。";
        public const string MSG_ERR_GRAPH_TEXT_SIZE_Y = "グラフのY軸文字の大きさの設定に失敗しました。";
        public const string MSG_ERR_GRAPH_COLOR = "グラフの色の設定に失敗しました。";
        public const string MSG_ERR_BOARD_VALUE = "ボード設定値の設定に失敗しました。";
        public const string MSG_ERR_OTHER = "その他の設定に失敗しました。";






        /// <summary>
        /// Every read and write in this class goes through this one instance.
        /// </summary>
        private IniCtrl file = new IniCtrl("");

        /// <summary>
        /// Allocates the fixed-size arrays; without this, the first indexed assignment in any of
        /// the three methods would throw, and ReadIniFile or InitializeIniFile would return false.
        /// </summary>
        public iniFile(){
            numGraphMax = new uint[2];
            numGraphMin = new uint[2];
            blGraphDisplay = new bool[6];
            numGraphRed = new int[6];
            numGraphGreen = new int[6];
            numGraphBlue = new int[6];
        }

        /// <summary>
        /// Loads every setting in a fixed order and returns true only if all of them parse.
        /// Assignments are not rolled back on failure: properties set before the failing key keep
        /// their new values, and later ones keep whatever they held before.
        /// </summary>
        public bool ReadIniFile()
        {
            try
            {
                // strErrMsg is set before each group is read, so the catch block does not need to
                // work out which key failed.
                strErrMsg = MSG_ERR_IP;
                string strBuf = file.GetIniString(SEC_CONNECT, KEY_IP, DEF_IP);
                strIP = strBuf;

                strErrMsg = MSG_ERR_PORT;
                strBuf = file.GetIniString(SEC_CONNECT, KEY_PORT, DEF_PORT);
                // uint.Parse rejects empty, non-numeric, negative and out-of-range text by
                // throwing, which the catch turns into a false return.
                numPort = uint.Parse(strBuf);

                strErrMsg = MSG_ERR_MSR_TIME;
                strBuf = file.GetIniString(SEC_MSR, KEY_MSR, DEF_MSR);
                numMsrTime = uint.Parse(strBuf);

                strErrMsg = MSG_ERR_MSR_INTERVAL;
                strBuf = file.GetIniString(SEC_MSR, KEY_INTERVAL, DEF_INTERVAL);
                numMsrInterval = uint.Parse(strBuf);

                strErrMsg = MSG_ERR_OTHER;
                strBuf = file.GetIniString(SEC_MSR, KEY_INTEGRAL, DEF_INTEGRAL);
                numIntegral = uint.Parse(strBuf);

                strErrMsg = MSG_ERR_AVE;
                strBuf = file.GetIniString(SEC_MSR, KEY_AVE, DEF_AVE);
                numAve = uint.Parse(strBuf);

                strErrMsg = MSG_ERR_LOG_CHECK;
                strBuf = file.GetIniString(SEC_LOG, KEY_LOG_CHECK, DEF_LOG_CHECK);
                blLogCheck = Boolean.Parse(strBuf);

                strErrMsg = MSG_ERR_LOG_FOLDER;
                strBuf = file.GetIniString(SEC_LOG, KEY_LOG_FOLDER, DEF_LOG_FOLDER);
                strLogFolder = strBuf;

                // One message covers the type, Y-scale, Y-channel, limit and X-axis keys, so any
                // failure among them reports the same text.
                strErrMsg = MSG_ERR_GRAPH_SET;
                strBuf = file.GetIniString(SEC_GRAPH, KEY_GRAPH_TYPE, DEF_GRAPH_TYPE);
                numGraphType = int.Parse(strBuf);
                strBuf = file.GetIniString(SEC_GRAPH, KEY_GRAPH_Y_SCALE, DEF_GRAPH_Y_SCALE);
                numGraphYScale = int.Parse(strBuf);
                strBuf = file.GetIniString(SEC_GRAPH, KEY_GRAPH_Y_CH, DEF_GRAPH_Y_CH);
                numGraphYCh = int.Parse(strBuf);
                // Reads cntMax and freqMax into index 0 and 1 using the keys and defaults at the
                // same index.
                for(int i = 0; i < 2; i++)
                {
                    strBuf = file.GetIniString(SEC_GRAPH, graphMax[i], DEF_GRAPH_MAX[i]);
                    numGraphMax[i] = uint.Parse(strBuf);
                }
                for (int i = 0; i < 2; i++)
                {
                    strBuf = file.GetIniString(SEC_GRAPH, graphMin[i], DEF_GRAPH_MIN[i]);
                    numGraphMin[i] = uint.Parse(strBuf);
                }
                strBuf = file.GetIniString(SEC_GRAPH, KEY_GRAPH_X_SCALE, DEF_GRAPH_X_SCALE);
                numGraphXScale = int.Parse(strBuf);
                strBuf = file.GetIniString(SEC_GRAPH, KEY_GRAPH_X_POINT, DEF_GRAPH_X_DATA);
                numGraphXPoint = uint.Parse(strBuf);
                strBuf = file.GetIniString(SEC_GRAPH, KEY_GRAPH_X_TIME, DEF_GRAPH_X_TIME);
                // Double.Parse uses the current culture, the same as double.ToString in
                // WriteIniFile, so "2.5" round-trips only where the decimal separator is a point.
                numGraphXTime = Double.Parse(strBuf);

                strErrMsg = MSG_ERR_GRAPH_TIME;
                strBuf = file.GetIniString(SEC_GRAPH, KEY_GRAPH_TIME, DEF_GRAPH_TIME);
                numGraphTime = int.Parse(strBuf);

                strErrMsg = MSG_ERR_GRAPH_SOLID_SIZE;
                strBuf = file.GetIniString(SEC_GRAPH, KEY_SOLID_SIZE, DEF_GRAPH_SOLID_SIZE);
                numGraphSolidSize = int.Parse(strBuf);

                strErrMsg = MSG_ERR_GRAPH_DIV_X;
                strBuf = file.GetIniString(SEC_GRAPH, KEY_DIV_X, DEF_GRAPH_DIV_X);
                numGraphDivX = int.Parse(strBuf);

                strErrMsg = MSG_ERR_GRAPH_DIV_Y;
                strBuf = file.GetIniString(SEC_GRAPH, KEY_DIV_Y, DEF_GRAPH_DIV_Y);
                numGraphDivY = int.Parse(strBuf);

                strErrMsg = MSG_ERR_GRAPH_TEXT_SIZE_Y;
                strBuf = file.GetIniString(SEC_GRAPH, KEY_TEXT_SIZE_Y, DEF_GRAPH_TEXT_SIZE_Y);
                numGraphTextSizeY = int.Parse(strBuf);

                // Each channel falls back to the same default, "true", so with no stored keys all
                // six channels are shown.
                strErrMsg = MSG_ERR_GRAPH_DISPLAY;
                for (int i = 0; i < 6; i++)
                {
                    strBuf = file.GetIniString(SEC_GRAPH, graphDisplay[i], DEF_GRAPH_DISPLAY);
                    blGraphDisplay[i] = Boolean.Parse(strBuf);
                }

                // The three components are read channel by channel; a failure in any one reports
                // only the general colour message and leaves later channels unchanged.
                strErrMsg = MSG_ERR_GRAPH_COLOR;
                for (int i = 0; i < 6; i++)
                {
                    strBuf = file.GetIniString(SEC_GRAPH, graphRed[i], DEF_GRAPH_RED[i]);
                    numGraphRed[i] = int.Parse(strBuf);
                    strBuf = file.GetIniString(SEC_GRAPH, graphGreen[i], DEF_GRAPH_GREEN[i]);
                    numGraphGreen[i] = int.Parse(strBuf);
                    strBuf = file.GetIniString(SEC_GRAPH, graphBlue[i], DEF_GRAPH_BLUE[i]);
                    numGraphBlue[i] = int.Parse(strBuf);
                }

                // Board addresses are stored as raw strings without format checks, while port and
                // timing values must parse as int.
                strErrMsg = MSG_ERR_BOARD_VALUE;
                strBuf = file.GetIniString(SEC_BOARD_VALUE, KEY_BOARD_TAB_VISIBLE, DEF_BOARD_TAB_VISIBLE);
                blBoardTabVisible = Boolean.Parse(strBuf);
                strBuf = file.GetIniString(SEC_BOARD_VALUE, KEY_BOARD_IP, DEF_BOARD_IP);
                strBoardIP = strBuf;
                strBuf = file.GetIniString(SEC_BOARD_VALUE, KEY_BOARD_GATEWAY, DEF_BOARD_GATEWAY);
                strBoardGateway = strBuf;
                strBuf = file.GetIniString(SEC_BOARD_VALUE, KEY_BOARD_SUBNET, DEF_BOARD_SUBNET);
                strBoardSubnet = strBuf;
                strBuf = file.GetIniString(SEC_BOARD_VALUE, KEY_BOARD_PORT, DEF_BOARD_PORT);
                numBoardPort = int.Parse(strBuf);
                strBuf = file.GetIniString(SEC_BOARD_VALUE, KEY_BOARD_TCOL, DEF_BOARD_TCOL);
                numBoardTCol = int.Parse(strBuf);
                strBuf = file.GetIniString(SEC_BOARD_VALUE, KEY_BOARD_TGATE, DEF_BOARD_TGATE);
                numBoardTGate = int.Parse(strBuf);
                strBuf = file.GetIniString(SEC_BOARD_VALUE, KEY_BOARD_NSUM, DEF_BOARD_NSUM);
                numBoardNSum = int.Parse(strBuf);
                strBuf = file.GetIniString(SEC_BOARD_VALUE, KEY_BOARD_TINT, DEF_BOARD_TINT);
                numBoardTInt = int.Parse(strBuf);
                strBuf = file.GetIniString(SEC_BOARD_VALUE, KEY_BOARD_TGATES, DEF_BOARD_TGATES);
                numBoardTGateS = int.Parse(strBuf);
            }
            catch (Exception)
            {
                // strErrMsg still holds the message of the failing group at this point.
                return false;
            }
            // Reached only when every key parsed, so strErrMsg is cleared only on full success.
            strErrMsg = MSG_ERR_NONE;
            return true;
        }

        /// <summary>
        /// Resets every setting to its DEF_ value in memory only; nothing is written until
        /// WriteIniFile is called. It returns false only if a DEF_ string fails to parse, and
        /// strErrMsg is not touched.
        /// </summary>
        public bool InitializeIniFile()
        {
            try
            {
                strIP = DEF_IP;
                numPort = uint.Parse(DEF_PORT);
                numMsrTime = uint.Parse(DEF_MSR);
                numMsrInterval = uint.Parse(DEF_INTERVAL);
                numIntegral = uint.Parse(DEF_INTEGRAL);
                numAve = uint.Parse(DEF_AVE);
                blLogCheck = Boolean.Parse(DEF_LOG_CHECK);
                strLogFolder = DEF_LOG_FOLDER;

                numGraphType = int.Parse(DEF_GRAPH_TYPE);
                numGraphYScale = int.Parse(DEF_GRAPH_Y_SCALE);
                numGraphYCh = int.Parse(DEF_GRAPH_Y_CH);
                for (int i = 0; i < 2; i++)
                {
                    numGraphMax[i] = uint.Parse(DEF_GRAPH_MAX[i]);
                }
                for (int i = 0; i < 2; i++)
                {
                    numGraphMin[i] = uint.Parse(DEF_GRAPH_MIN[i]);
                }
                numGraphXScale = int.Parse(DEF_GRAPH_X_SCALE);
                numGraphXPoint = uint.Parse(DEF_GRAPH_X_DATA);
                numGraphXTime = Double.Parse(DEF_GRAPH_X_TIME);
                numGraphSolidSize = int.Parse(DEF_GRAPH_SOLID_SIZE);
                numGraphDivX = int.Parse(DEF_GRAPH_DIV_X);
                numGraphDivY = int.Parse(DEF_GRAPH_DIV_Y);
                numGraphTextSizeY = int.Parse(DEF_GRAPH_TEXT_SIZE_Y);
                numGraphTime = int.Parse(DEF_GRAPH_TIME);

                // All six channels share one default flag, unlike colours, which have a
                // per-channel default.
                for (int i = 0; i < 6; i++)
                {
                    blGraphDisplay[i] = Boolean.Parse(DEF_GRAPH_DISPLAY);
                }

                for (int i = 0; i < 6; i++)
                {
                    numGraphRed[i] = int.Parse(DEF_GRAPH_RED[i]);
                    numGraphGreen[i] = int.Parse(DEF_GRAPH_GREEN[i]);
                    numGraphBlue[i] = int.Parse(DEF_GRAPH_BLUE[i]);
                }

                blBoardTabVisible = Boolean.Parse(DEF_BOARD_TAB_VISIBLE);
                strBoardIP = DEF_BOARD_IP;
                strBoardGateway = DEF_BOARD_GATEWAY;
                strBoardSubnet = DEF_BOARD_SUBNET;
                numBoardPort = int.Parse(DEF_BOARD_PORT);
                numBoardTCol = int.Parse(DEF_BOARD_TCOL);
                numBoardTGate = int.Parse(DEF_BOARD_TGATE);
                numBoardNSum = int.Parse(DEF_BOARD_NSUM);
                numBoardTInt = int.Parse(DEF_BOARD_TINT);
                numBoardTGateS = int.Parse(DEF_BOARD_TGATES);
            }
            catch (Exception)
            {
                // Can be reached only if a DEF_ constant is edited into text its Parse call
                // rejects, or if an array was replaced by a shorter one.
                return false;
            }

            return true;
        }

        /// <summary>
        /// Writes every setting property back under the keys ReadIniFile uses. It stops at the
        /// first exception and returns false, so keys already written stay written and the rest
        /// keep their old stored values.
        /// </summary>
        public bool WriteIniFile()
        {
            try
            {
                file.SetIniString(SEC_CONNECT, KEY_IP, strIP);
                file.SetIniString(SEC_CONNECT, KEY_PORT, numPort.ToString());
                file.SetIniString(SEC_MSR, KEY_MSR, numMsrTime.ToString());
                file.SetIniString(SEC_MSR, KEY_INTERVAL, numMsrInterval.ToString());
                file.SetIniString(SEC_MSR, KEY_INTEGRAL, numIntegral.ToString());
                file.SetIniString(SEC_MSR, KEY_AVE, numAve.ToString());
                // bool.ToString produces "True" or "False", which Boolean.Parse accepts when read
                // back.
                file.SetIniString(SEC_LOG, KEY_LOG_CHECK, blLogCheck.ToString());
                file.SetIniString(SEC_LOG, KEY_LOG_FOLDER, strLogFolder);

                file.SetIniString(SEC_GRAPH, KEY_GRAPH_TYPE, numGraphType.ToString());
                file.SetIniString(SEC_GRAPH, KEY_GRAPH_Y_SCALE, numGraphYScale.ToString());
                file.SetIniString(SEC_GRAPH, KEY_GRAPH_Y_CH, numGraphYCh.ToString());
                // The fixed bounds of 2 and 6 in these loops assume the arrays keep the lengths
                // set by the constructor.
                for(int i = 0; i < 2; i++)
                {
                    file.SetIniString(SEC_GRAPH, graphMax[i], numGraphMax[i].ToString());
                }
                for (int i = 0; i < 2; i++)
                {
                    file.SetIniString(SEC_GRAPH, graphMin[i], numGraphMin[i].ToString());
                }
                file.SetIniString(SEC_GRAPH, KEY_GRAPH_X_SCALE, numGraphXScale.ToString());
                file.SetIniString(SEC_GRAPH, KEY_GRAPH_X_POINT, numGraphXPoint.ToString());
                // Written with the current culture's decimal separator; ReadIniFile parses it with
                // the same culture.
                file.SetIniString(SEC_GRAPH, KEY_GRAPH_X_TIME, numGraphXTime.ToString());
                file.SetIniString(SEC_GRAPH, KEY_GRAPH_TIME, numGraphTime.ToString());
                file.SetIniString(SEC_GRAPH, KEY_SOLID_SIZE, numGraphSolidSize.ToString());
                file.SetIniString(SEC_GRAPH, KEY_DIV_X, numGraphDivX.ToString());
                file.SetIniString(SEC_GRAPH, KEY_DIV_Y, numGraphDivY.ToString());
                file.SetIniString(SEC_GRAPH, KEY_TEXT_SIZE_Y, numGraphTextSizeY.ToString());
                for(int i = 0; i < 6; i++)
                {
                    file.SetIniString(SEC_GRAPH, graphDisplay[i], blGraphDisplay[i].ToString());
                }
                for (int i = 0; i < 6; i++)
                {
                    file.SetIniString(SEC_GRAPH, graphRed[i], numGraphRed[i].ToString());
                    file.SetIniString(SEC_GRAPH, graphGreen[i], numGraphGreen[i].ToString());
                    file.SetIniString(SEC_GRAPH, graphBlue[i], numGraphBlue[i].ToString());
                }

                // Board values are written as stored, so an unchecked address string is saved
                // exactly as it is in memory.
                file.SetIniString(SEC_BOARD_VALUE, KEY_BOARD_TAB_VISIBLE, blBoardTabVisible.ToString());
                file.SetIniString(SEC_BOARD_VALUE, KEY_BOARD_IP, strBoardIP);
                file.SetIniString(SEC_BOARD_VALUE, KEY_BOARD_GATEWAY, strBoardGateway);
                file.SetIniString(SEC_BOARD_VALUE, KEY_BOARD_SUBNET, strBoardSubnet);
                file.SetIniString(SEC_BOARD_VALUE, KEY_BOARD_PORT, numBoardPort.ToString());
                file.SetIniString(SEC_BOARD_VALUE, KEY_BOARD_TCOL, numBoardTCol.ToString());
                file.SetIniString(SEC_BOARD_VALUE, KEY_BOARD_TGATE, numBoardTGate.ToString());
                file.SetIniString(SEC_BOARD_VALUE, KEY_BOARD_NSUM, numBoardNSum.ToString());
                file.SetIniString(SEC_BOARD_VALUE, KEY_BOARD_TINT, numBoardTInt.ToString());
                file.SetIniString(SEC_BOARD_VALUE, KEY_BOARD_TGATES, numBoardTGateS.ToString());
            }
            catch (Exception)
            {
                // Unlike ReadIniFile, no message is recorded; the caller only learns that a write
                // failed.
                return false;
            }


            return true;
        }
    }
}
