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
			LoadTakeData();
			gameObjects_ = new int[4][][];
			for (int i = 0; i < gameObjects_.Length; i++) {
				gameObjects_[i] = new int[0][];
			}
			frmGame_ = new FrmGame();
			frmAction_ = new FrmAction();
			canvas_ = new Canvas();
			surface.GameView.GetInstance().gameWidth_ = GAME_WIDTH;
			softLabels_ = new string[] { "決定", "戻る", "メニュー" };
			LoadBaseMap();
		}

		// Reads every data table of store 1 into characters_, characterSource_, itemData_ and the rest.
		void LoadDataTables()
		{
			RecordStore rs = RecordStore.OpenRecordStore(1);
			JarInflater jar = new JarInflater(rs.ReadRecord(1));
			try {
				string[][] characterRows = ReadTable(jar, "character");
				characterSource_ = characterRows;
				characters_ = MakeTable(characterRows, row => new Character(row));
				itemData_ = MakeTable(ReadTable(jar, "item"), row => new ItemData(row));
				lordData_ = MakeTable(ReadTable(jar, "lord"), row => new LordData(row));
				chipModels_ = MakeTable(ReadTable(jar, "chipmodel"), row => new ChipModel(row));
				eventData_ = MakeTable(ReadTable(jar, "event"), row => new EventData(row));
				territoryData_ = MakeTable(ReadTable(jar, "territory"), row => new TerritoryData(row));
				skillData_ = MakeTable(ReadTable(jar, "skill"), row => new SkillData(row));
				motionSetData_ = MakeTable(ReadTable(jar, "motionset"), row => new MotionSetData(row));
				stageData_ = MakeTable(ReadTable(jar, "stage"), row => new StageData(row));
				imperialData_ = MakeTable(ReadTable(jar, "imperial"), row => new ImperialData(row));
				flightData_ = MakeTable(ReadTable(jar, "flight"), row => new FlightData(row));
				equipImageData_ = MakeTable(ReadTable(jar, "equipimage"), row => new EquipImageData(row));
				string[] rows = ReadLines(jar, "worldmap");
				worldMapSource_ = new int[rows.Length][];
				for (int i = 0; i < rows.Length; i++) {
					worldMapSource_[i] = GetIntArray(rows[i]);
				}
			} finally {
				jar.Close();
				rs.CloseRecordStore();
			}
		}

		// The non-empty lines of <name>.txt (UTF-8); none when the archive lacks the file.
		static string[] ReadLines(JarInflater jar, string name)
		{
			byte[] bytes = jar.GetData(name + ".txt");
			return bytes == null ? new string[0] : Map.ReadLines(bytes);
		}

		// A table: each line's tab-separated fields at the line's id (field 0); max id + 1 long.
		static string[][] ReadTable(JarInflater jar, string name)
		{
			string[] lines = ReadLines(jar, name);
			string[][] rows = new string[lines.Length][];
			int length = 0;
			for (int i = 0; i < lines.Length; i++) {
				rows[i] = lines[i].Split('\t');
				length = System.Math.Max(length, JInteger.ParseInt(rows[i][0]) + 1);
			}
			string[][] table = new string[length][];
			for (int i = 0; i < rows.Length; i++) {
				table[JInteger.ParseInt(rows[i][0])] = rows[i];
			}
			return table;
		}

		static T[] MakeTable<T>(string[][] rows, Func<string[], T> make)
		{
			T[] table = new T[rows.Length];
			for (int i = 0; i < rows.Length; i++) {
				if (rows[i] != null) {
					table[i] = make(rows[i]);
				}
			}
			return table;
		}

		// Creates every resource set the drawing reads, with blank placeholder art: each set gets
		// its images (named set and index) and sprite sets whose every frame is one 16x16 sprite
		// on image 0, enough of them for every index the drawing reads. The body's carry sets
		// add the marker (layer -10) after it, where DrawHuman puts the cargo.
		void LoadResources()
		{
			ResourceManager make(string name, int sebs, int imgs) {
				Image[] img = new Image[imgs];
				for (int i = 0; i < imgs; i++) {
					img[i] = new Image(name + i, 256, 256);
				}
				Seb[] seb = new Seb[sebs];
				for (int i = 0; i < sebs; i++) {
					bool carry = name == "body" && BODY_PARAMS[i][2] == 2;
					int[][][] frames = new int[48][][];
					for (int f = 0; f < frames.Length; f++) {
						int[] sprite = new int[] { 0, 0, 0, 0, 16, 16, 0, 0, 0, 0 };
						frames[f] = carry ? new int[][] { sprite, new int[] { 0, -10, 0, 0, 0, 0, 0, 0, 0, 0 } } : new int[][] { sprite };
					}
					seb[i] = new Seb(frames);
				}
				return new ResourceManager(img, seb);
			}
			resCom_ = make("com", 64, 2);
			resGame_ = make("game", 64, 2);
			resBody_ = make("body", BODY_PARAMS.Length, 200);
			resHead_ = make("head", 1, 64);
			resFlag_ = make("flag", 1, 16);
			resBattle_ = make("battle", 32, 2);
			resFlight_ = make("flight", 32, 32);
			resResident_ = make("resident", 16, 64);
			resGadget_ = make("gadget", 32, 2);
			resStgObj_ = make("stgobj", 32, 2);
			resWorld_ = make("world", 64, 2);
			resChip_ = new ResourceManager[4];
			for (int i = 0; i < resChip_.Length; i++) {
				resChip_[i] = make("chip" + i + ".", 128, 2);
			}
			resEquipAction_ = new ResourceManager[4];
			resEquipNormal_ = new ResourceManager[4];
			for (int i = 0; i < resEquipAction_.Length; i++) {
				resEquipAction_[i] = make("action" + i + ".", 16, 64);
				resEquipNormal_[i] = make("normal" + i + ".", 1, 64);
			}
			drawHumanCargo = new int[20][];
			for (int i = 0; i < drawHumanCargo.Length; i++) {
				drawHumanCargo[i] = new int[4];
			}
		}

		// Loads the base village map from record 8 of store 1 into map_, as LoadGame does, and
		// brings in the people who live and work in its buildings.
		public void LoadBaseMap()
		{
			RemoveAllHumans();
			RecordStore rs = RecordStore.OpenRecordStore(1);
			JarInflater jar = null;
			try {
				jar = new JarInflater(rs.ReadRecord(8));
				Map.LoadRiverPattern(jar.GetData("river.txt"));
				map_ = new Map();
				map_.LoadMap(jar.GetData("map00.mab"));
			} finally {
				if (jar != null) {
					jar.Close();
				}
				rs.CloseRecordStore();
			}
			map_.Setup();
			for (int i = 0; i < map_.buildings_.Size(); i++) {
				Building building = (Building)map_.buildings_.ElementAt(i);
				if (building.resident_ == -1) {
					continue;
				}
				Human human = SearchHuman(building.resident_);
				if (human == null) {
					human = CreateHuman(0, building.resident_);
					int[] center = building.mapchip_.GetCenter();
					human.x_ = center[0];
					human.y_ = center[1];
				}
				if (building.model_.type_ == ChipModel.TYPE_HOUSE) {
					human.house_ = building;
				} else {
					human.workshop_ = building;
				}
			}
			map_.DeserializeFinal();
		}
		public static java.util.Random random = new java.util.Random();
		public const int FRAME_TIME = 240;
		public const int GAME_WIDTH = 240;
		public const int TIME_HOUR = 3600;
		public static string APPLI_VERSION = "1.0.0";
		public static int ERROR_LOG_MAX = 2048;
		public static int FLAG_REPLACE = 256;
		public static int WORLDVIEW_MARGIN_LEFT = 40;
		public static int WORLDVIEW_MARGIN_RIGHT = 40;
		public static int WORLDVIEW_W = 240;
		public static int WORLDVIEW_H = 240;
		public static int COLOR_COMMAND_BG = Graphics.GetColorOfRGB(64, 128, 64);
		public static int COLOR_COMMAND_TEXT = Graphics.GetColorOfRGB(255, 255, 255);
		public static int COLOR_SELECT_BG = Graphics.GetColorOfRGB(255, 160, 32);
		public static int COLOR_SELECT_TEXT = Graphics.GetColorOfRGB(255, 255, 240);
		public static int RESCOM_SEB_LIFE_GAUGE = 50;
		public static int RESCOM_SEB_EXP_GAUGE = 0;
		public static int RESCOM_SEB_NUM26 = 26;
		public static int RESCOM_SEB_WNDCORNER = 15;
		// Body sprite sets by direction 0..3: walk, work, carry (2), then the equipment motions.
		public static int[][] BODY_SETS = { new int[] { 3, 4, 5, 6 }, new int[] { 7, 8, 9, 10 }, new int[] { 13, 14, 15, 16 }, new int[] { 22, 23, 24, 25 },
			new int[] { 26, 27, 28, 29 }, new int[] { 30, 31, 32, 33 }, new int[] { 34, 35, 36, 37 }, new int[] { 38, 39, 40, 41 } };
		// One row per body sprite set: {plain images, ticks per frame, BODY_SETS row or -1, 0, loop}.
		// The equipment motions (sets 3 and up, and 42..51) hold their last frame.
		public static int[][] BODY_PARAMS = MakeBodyParams();
		static int[][] MakeBodyParams()
		{
			int[][] p = new int[52][];
			for (int i = 0; i < p.Length; i++) {
				p[i] = new int[] { 0, 4, -1, 0, i < 22 ? 1 : 0 };
			}
			for (int s = 0; s < BODY_SETS.Length; s++) {
				for (int d = 0; d < 4; d++) {
					p[BODY_SETS[s][d]][2] = s;
				}
			}
			return p;
		}
		public static int[][] DIRECT1 = { new int[] { 0, -1 }, new int[] { 1, 0 }, new int[] { 0, 1 }, new int[] { -1, 0 } };
		// Screen steps of the four directions, x in units of 2 px: up-right, down-right, down-left, up-left.
		public static int[][] DIRECT4 = { new int[] { 1, -1 }, new int[] { 1, 1 }, new int[] { -1, 1 }, new int[] { -1, -1 } };
		// Queue slots {x, y} in quarter steps for a queue facing DIRECT1 direction 0: each next person
		// stands 3 further away from the building; the rest share the last slot.
		public static int[][][] QUEUE_OFFSET = { new int[][] { new int[] { 0, 0 }, new int[] { 0, -3 }, new int[] { 0, -6 }, new int[] { 0, -9 }, new int[] { 0, -12 } } };
		// [tile] = {land, flags (2 = sea)}: 5..7 land, 8..11 sea bands.
		public static int[][] WORLDCHIPINFO = {
			new int[] { 0, 0 }, new int[] { 0, 0 }, new int[] { 0, 0 }, new int[] { 0, 0 }, new int[] { 0, 0 },
			new int[] { 1, 0 }, new int[] { 1, 0 }, new int[] { 1, 0 },
			new int[] { 0, 2 }, new int[] { 0, 2 }, new int[] { 0, 2 }, new int[] { 0, 2 } };
		// Road tile 12 + row for the neighbour masks of its row (up 0x1000, right 0x100, down 0x10, left 1).
		public static int[][] WORLDROAD_TABLE = {
			new int[] { 0x1010, 0x1000, 0x0010 }, new int[] { 0x0101, 0x0100, 0x0001 },
			new int[] { 0x1100 }, new int[] { 0x0110 }, new int[] { 0x0011 }, new int[] { 0x1001 },
			new int[] { 0x1110 }, new int[] { 0x0111 }, new int[] { 0x1011 }, new int[] { 0x1101 }, new int[] { 0x1111 } };
		public static string[] FUKIDASHITEXT = { "!", "?", "♪", "…", "Zzz", "♥", "!?", "★", "×", "体力", "体力", "腕力", "腕力", "知力", "知力" };
		// {animation type, red text}: raises (9, 11, 13) ease up, falls (10, 12, 14) ease down in red.
		public static int[][] FUKIDASHIPARAM = { new int[] { 1, 1 }, new int[] { 1, 0 }, new int[] { 4, 0 }, new int[] { 0, 0 }, new int[] { 4, 0 },
			new int[] { 5, 0 }, new int[] { 1, 1 }, new int[] { 5, 0 }, new int[] { 0, 1 }, new int[] { 2, 0 }, new int[] { 3, 1 },
			new int[] { 2, 0 }, new int[] { 3, 1 }, new int[] { 2, 0 }, new int[] { 3, 1 } };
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
		public int[] transformTopView_tmp = new int[2];
		public int[] transformIsometricView_tmp = new int[2];
		public int[] getDrawChipModelPosition_tmp = new int[2];
		public int[] getOrderPosition_tmp = new int[3];
		public int[] getOrderNodePosition_tmp = new int[3];
		public int[] getNearNeighborNode_list = new int[2];
		public int[] getWorldMapLocation_tmp = new int[2];
		public int[][] worldMapRoadUpdateBegin_tmp;
		public int[][] updateWorldMarchRoute_tmp;
		public bool[] getAnimalList_tmp;
		public static int[] getImageRect_tmp = new int[4];
		public static float[] getInscribedCircle_result = new float[3];
		public static float[] getCircumscribedCircle_result = new float[3];
		public static float[] getEscribedCircle_result = new float[3];
		public void SaveSystem()
		{
			RecordStore rs = RecordStore.OpenRecordStore(0);
			try {
				rs.WriteRecord(0, new byte[][] { sysSave_.ToByteArray() });
			} finally {
				rs.CloseRecordStore();
			}
		}
		// The event whose script this is, so that a delayed step finds it again; -1 if none.
		public int GetDelayId(int[][] script)
		{
			for (int i = 0; script != null && i < eventData_.Length; i++) {
				if (eventData_[i] != null && eventData_[i].execsScript_ == script)
					return i;
			}
			return -1;
		}
		public void SerializeHumans(ByteArrayOutputStream os, FastVector humans)
		{
			StreamUtil.WriteInt(os, humans.elementCount);
			for (int i = 0; i < humans.elementCount; i++) {
				((Human)humans.elementData[i]).Serialize(os);
			}
		}
		public FastVector DeserializeHumans(ByteArrayInputStream s)
		{
			FastVector humans = new FastVector();
			int n = StreamUtil.ReadInt(s);
			for (int i = 0; i < n; i++) {
				Human h = new Human(0, -1);
				h.Deserialize(s);
				humans.AddElement(h);
			}
			return humans;
		}
		public int[] DrawSeb(Graphics g, int x, int y, Seb seb, Image[] imgs, int frame, int w1000, int h1000, int maxWidth)
		{
			return DrawSeb(g, x, y, seb, imgs, frame, w1000, h1000, maxWidth, -1);
		}
		// One script line. {1, text}: a message window showing the event's text; {2, text, id}: a
		// popup message of that id, held back in popupScriptBuffer_ when popups may not show now.
		// A line run without an event shows args. Other lines do nothing.
		public SubForm ExecuteScript(int[] scr, bool popup, string args, int[] argi, int[][] script)
		{
			if (scr[0] != 1 && scr[0] != 2)
				return null;
			int id = GetDelayId(script);
			string text = id < 0 ? args : Replace(eventData_[id].texts_[scr[1]], args);
			if (scr[0] == 1) {
				SubForm sub = new SubForm(text);
				FormManager.GetInstance().AddForm(sub);
				return sub;
			}
			if (popup)
				AddPopupMessage(scr[2], text);
			else
				AddPopupScriptBuffer(scr, scr[2], text);
			return null;
		}
		// One frame of the delayed scripts: every wait counts down, and a step whose wait has run
		// out leaves delayEvents_ and goes on where it stopped. Steps that a resume queues go to
		// the end of the list and wait for the next frame.
		public void UpdateDelayEvents()
		{
			int n = delayEvents_.elementCount;
			for (int i = 0; i < n; ) {
				DelayEvent de = (DelayEvent)delayEvents_.elementData[i];
				if (--de.wait_ > 0) {
					i++;
					continue;
				}
				delayEvents_.RemoveElementAt(i);
				n--;
				ResumeDelayEvent(de);
			}
		}
		// Runs the rest of an event's script from the step's line; a step of no event (id -1) has
		// nothing to run.
		public SubForm ResumeDelayEvent(DelayEvent de)
		{
			if (de == null || de.id_ < 0)
				return null;
			return ExecuteScript(eventData_[de.id_].execsScript_, true, de.args_, de.argi_, de.line_);
		}
	}
}
