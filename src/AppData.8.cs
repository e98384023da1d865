using System;
using bririlin.unity.ui;
using bririlin.unity.util;
using bririlin.unity.io;
using java.lang;
using java.io;
using data;
using game;
using form;
using battle;

namespace main
{
	public partial class AppData
	{
		public static AppData apdat_;
		public static AppData GetInstance()
		{
			if (apdat_ == null) {
				apdat_ = new AppData();
				apdat_.Start();
			}
			return apdat_;
		}

		void Start()
		{
			random = new java.util.Random();
			defSaveI_ = new int[64];
			defSaveI_[41] = -1;
			defSaveL_ = new long[4];
			defSaveS_ = new string[16];
			defSaveB_ = new byte[19][];
			for (int i = 0; i < defSaveS_.Length; i++) {
				defSaveS_[i] = "";
			}
			for (int i = 0; i < defSaveB_.Length; i++) {
				defSaveB_[i] = new byte[0];
			}
			defSaveP_ = new Property[] { new Property(null, new int[0], new long[0], new string[0], new byte[0][]) };
			save_ = new Property(defSaveP_, defSaveI_, defSaveL_, defSaveS_, defSaveB_);
			string[] sysStrs = new string[12];
			for (int i = 0; i < sysStrs.Length; i++) {
				sysStrs[i] = "";
			}
			sysSave_ = new Property(null, new int[16], new long[0], sysStrs, new byte[][] { new byte[0], new byte[0] });
			byte[] sys = RecordStore.ReadRecord(0, 0);
			if (sys != null) {
				sysSave_.Load(sys);
			}
			LoadDataTables();
			LoadResources();
			allHumans_ = new FastVector();
			humans_ = new FastVector[3];
			for (int i = 0; i < humans_.Length; i++) {
				humans_[i] = new FastVector();
			}
			objects_ = new FastVector();
			delayEvents_ = new FastVector();
			popupMessages_ = new FastVector();
			popupScriptBuffer_ = new FastVector();
			fireworks_ = new FastVector();
			lordEvents_ = new FastVector();
			strTable_ = new FastVector();
			viewFighters2_ = new FastVector();
			eventNum_ = new int[eventData_.Length];
			technology_ = new int[16];
			recordReports_ = JTool.MakeArray<long[][][]>(new int[] { 2, 2, 8 });
			warBattleForce_ = new int[0];
			worldMapMarchRoute_ = new int[0][][];
			takeChips_ = new bool[chipModels_.Length];
			takeCharas_ = new bool[characters_.Length];
			takeItems_ = new bool[itemData_.Length];
			gameObjects_ = new int[4][][];
			for (int i = 0; i < gameObjects_.Length; i++) {
				gameObjects_[i] = new int[0][];
			}
			frmGame_ = new FrmGame();
			frmAction_ = new FrmAction();
			canvas_ = new Canvas();
			softLabels_ = new string[0];
			LoadBaseMap();
		}

		// Reads every data table of store 1 into characters_, characterSource_, itemData_ and the rest.
		void LoadDataTables()
		{
			throw new NotImplementedException();
		}

		// Creates every resource set the drawing reads, with blank placeholder art.
		void LoadResources()
		{
			throw new NotImplementedException();
		}

		// Loads the base village map from record 8 of store 1 into map_, as LoadGame does.
		void LoadBaseMap()
		{
			throw new NotImplementedException();
		}
		public static java.util.Random random;
		public const int FRAME_TIME = 240;
		public const int TIME_HOUR = 3600;
		public static string APPLI_VERSION;
		public static int FLAG_EXPL_BUILD_ROAD;
		public static int FLAG_REPLACE;
		public static int CHIP_ADORNMENT;
		public static int EVENT_EXPL_MAP;
		public static int WORLDVIEW_W;
		public static int WORLDVIEW_H;
		public static int COLOR_COMMAND_BG;
		public static int COLOR_COMMAND_TEXT;
		public static int COLOR_SELECT_BG;
		public static int COLOR_SELECT_TEXT;
		public static int RESCOM_SEB_LIFE_GAUGE;
		public static int RESCOM_SEB_EXP_GAUGE;
		public static int RESCOM_SEB_NUM26;
		public static int RESCOM_SEB_WNDCORNER;
		public static int[][] BODY_PARAMS;
		public static int[][] BODY_SETS;
		public static int[][] DIRECT1;
		public static int[][] DIRECT4;
		public static int[][][] QUEUE_OFFSET;
		public static int[][] WORLDCHIPINFO;
		public static int[][] WORLDROAD_TABLE;
		public static string[] FUKIDASHITEXT;
		public static int[][] FUKIDASHIPARAM;
		public Property save_;
		public Property sysSave_;
		public Property[] defSaveP_;
		public int[] defSaveI_;
		public long[] defSaveL_;
		public string[] defSaveS_;
		public byte[][] defSaveB_;
		public int saveLine_;
		public int currentSaveSlot_;
		public FastVector strTable_;
		public Character[] characters_;
		public object[] characterSource_;
		public ItemData[] itemData_;
		public EventData[] eventData_;
		public TerritoryData[] territoryData_;
		public LordData[] lordData_;
		public ChipModel[] chipModels_;
		public MotionSetData[] motionSetData_;
		public SkillData[] skillData_;
		public StageData[] stageData_;
		public EquipImageData[] equipImageData_;
		public FlightData[] flightData_;
		public ImperialData[] imperialData_;
		public int[] salableChipModels_;
		public int[] eventNum_;
		public BaseData[][] checkScriptData_;
		public int[] checkScriptIndex_ = new int[6];
		public int checkScriptWait_;
		public bool[] takeChips_;
		public bool[] takeCharas_;
		public bool[] takeItems_;
		public int[] technology_;
		public long[][][] recordReports_;
		public LordData lordGeneral_;
		public LordData lordVillage_;
		public LordData lordImperial_;
		public LordData lordTokugawa_;
		public FastVector lordEvents_;
		public int lordEventWait_;
		public int[][] worldMapSource_;
		public int[] worldMapView_;
		public int[][][] worldMap_;
		public bool[][] worldMapMove_;
		public int[][] worldMapLord_;
		public int[][] worldMapRoad_;
		public int[][][] worldMapMarchRoute_;
		public int warLord_;
		public int warMarchTimeMax_;
		public int warMarchTime_;
		public int warResultLord_;
		public int warResult_;
		public int[] warBattleForce_;
		public Map map_;
		public FastVector allHumans_;
		public FastVector[] humans_;
		public FastVector objects_;
		public FastVector delayEvents_;
		public FastVector popupMessages_;
		public FastVector popupScriptBuffer_;
		public FastVector fireworks_;
		public FastVector viewFighters_;
		public FastVector viewFighters2_;
		public string scriptArgStrings_;
		public int[] scriptArgInts_;
		public FrmGame frmGame_;
		public FrmAction frmAction_;
		public Canvas canvas_;
		public string[] softLabels_;
		public int[][][] gameObjects_;
		public int[] gameObjectSize_ = new int[4];
		public ResourceManager resCom_;
		public ResourceManager resGame_;
		public ResourceManager resBody_;
		public ResourceManager resHead_;
		public ResourceManager resBattle_;
		public ResourceManager resFlag_;
		public ResourceManager resFlight_;
		public ResourceManager resGadget_;
		public ResourceManager resResident_;
		public ResourceManager resStgObj_;
		public ResourceManager resWorld_;
		public ResourceManager[] resChip_;
		public ResourceManager[] resEquipAction_;
		public ResourceManager[] resEquipNormal_;
		public Image imgOutline1_;
		public Image imgOutline2_;
		public Graphics graOutline1_;
		public Graphics graOutline2_;
		public int[][] drawHumanCargo;
		public int[] drawCommand_tmp = new int[4];
		public int[] drawSelect_tmp = new int[4];
		public int[] drawSeb_tmp = new int[4];
		public int[] compositeRect_ = new int[4];
		public short[] compositeRectShort_ = new short[4];
		public int[] getContainRect_tmp = new int[4];
		public int[] getEvenlyDivisionArea_tmp_ = new int[2];
		public int[] getBRectSeb_tmp = new int[4];
		public int[] getCellCenter_tmp = new int[2];
		public int[] getIsometricView_tmp = new int[2];
		public int[] transormTopView_tmp = new int[2];
		public int[] transormIsometricView_tmp = new int[2];
		public int[] getDrawChipModelPosition_tmp = new int[2];
		public int[] getOrderPosition_tmp = new int[3];
		public int[] getOrderNodePosition_tmp = new int[3];
		public int[] getNearNeighborNode_list = new int[2];
		public int[] getWorldMapLocation_tmp = new int[2];
		public int[][] worldMapRoadUpdateBegin_tmp;
		public int[][] updateWorldMarchRoute_tmp;
		public bool[] getAnimalList_tmp;
		public static int[] getImageRect_tmp;
		public static float[] getInscribedCircle_result;
		public static float[] getCircumscribedCircle_result;
		public static float[] getEscribedCircle_result;
		public void SaveSystem()
		{
			throw new NotImplementedException();
		}
		public int GetDelayId(int[][] script)
		{
			throw new NotImplementedException();
		}
		public void SerializeHumans(ByteArrayOutputStream os, FastVector humans)
		{
			throw new NotImplementedException();
		}
		public FastVector DeserializeHumans(ByteArrayInputStream s)
		{
			throw new NotImplementedException();
		}
		public int[] DrawSeb(Graphics g, int x, int y, Seb seb, Image[] imgs, int frame, int w1000, int h1000, int maxWidth)
		{
			throw new NotImplementedException();
		}
		public SubForm ExecuteScript(int[] scr, bool popup, string args, int[] argi, int[][] script)
		{
			throw new NotImplementedException();
		}
	}
}
