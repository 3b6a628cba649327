-- Schema and seed rows of veltavanData/Result.teldalor_sql at DBVersion 6 (built by NewPCLink.csproj with sqlite3 when absent).
-- Declared types decide the .NET types DataBase reads: int -> Int32, float -> Double, bit -> Boolean, nvarchar -> String, blob -> byte[].
CREATE TABLE SysDefine(
  DBVersion int, MaxUser int, IsBolus nvarchar(1), IsManualImport nvarchar(1), IsShowRefValue nvarchar(1) DEFAULT 1,
  ParasOrder nvarchar(20), BLEPrefix nvarchar(100), ConnectOrder nvarchar(3),
  IsShowBG nvarchar(1), IsShowKET nvarchar(1), IsShowCHOL nvarchar(1), IsShowTG nvarchar(1), IsShowUA nvarchar(1), IsShowLAC nvarchar(1),
  IsHbA1c nvarchar(1), IsShowHDL nvarchar(1), IsShowLDL nvarchar(1), IsCarbs nvarchar(1), IsExercise nvarchar(1), IsMedication nvarchar(1), IsInjection nvarchar(1),
  SpecGlucoseLow0 int, SpecGlucoseHigh0 int, SpecGlucoseLow1 float, SpecGlucoseHigh1 float,
  SpecKetoneLow0 float, SpecKetoneHigh0 float, SpecKetoneLow1 float, SpecKetoneHigh1 float,
  SpecCHOLLow0 int, SpecCHOLHigh0 int, SpecCHOLLow1 float, SpecCHOLHigh1 float,
  SpecUALow0 float, SpecUAHigh0 float, SpecUALow2 float, SpecUAHigh2 float,
  SpecLACLow1 float, SpecLACHigh1 float, SpecTGLow0 float, SpecTGHigh0 float, SpecTGLow1 float, SpecTGHigh1 float,
  TG_BGGen_Lo int, TG_BGGen_Hi int, TG_BGAC_Lo int, TG_BGAC_Hi int, TG_BGPC_Lo int, TG_BGPC_Hi int,
  TG_BGExercise_Lo int, TG_BGExercise_Hi int, TG_BGFasting_Lo int, TG_BGFasting_Hi int, TG_BGBedTime_Lo int, TG_BGBedTime_Hi int,
  TG_CHOL_Lo int, TG_CHOL_Hi int, TG_UA_Lo_2 int, TG_UA_Hi_2 int,
  TG_KT_Lo float, TG_KT_Hi float, TG_UA_Lo float, TG_UA_Hi float, TG_Lac_Lo float, TG_Lac_Hi float, TG_TG_Lo float, TG_TG_Hi float,
  TG_BGGen_Lo_1 float, TG_BGGen_Hi_1 float, TG_BGAC_Lo_1 float, TG_BGAC_Hi_1 float, TG_BGPC_Lo_1 float, TG_BGPC_Hi_1 float,
  TG_BGExercise_Lo_1 float, TG_BGExercise_Hi_1 float, TG_BGFasting_Lo_1 float, TG_BGFasting_Hi_1 float, TG_BGBedTime_Lo_1 float, TG_BGBedTime_Hi_1 float,
  TG_CHOL_Lo_1 float, TG_CHOL_Hi_1 float, TG_TG_Lo_1 float, TG_TG_Hi_1 float,
  S_BG_Unit int, S_KT_Unit int, S_CHOL_Unit int, S_UA_Unit int, S_Lac_Unit int, S_HCT_Unit int, S_TG_Unit int,
  QD_ShowBG nvarchar(1), QD_ShowKT nvarchar(1), QD_ShowCHOL nvarchar(1), QD_ShowTG nvarchar(1), QD_ShowUA nvarchar(1), QD_ShowLAC nvarchar(1),
  QD_ShowA1C nvarchar(1), QD_ShowCarbs nvarchar(1), QD_ShowExercise nvarchar(1), QD_ShowMedication nvarchar(1), QD_ShowInjection nvarchar(1),
  QD_DatePeriod int, QD_ShowTagGen nvarchar(1), QD_ShowTagAC nvarchar(1), QD_ShowTagPC nvarchar(1), QD_ShowTagFasting nvarchar(1),
  QD_ShowTagExercise nvarchar(1), QD_ShowTagBedTime nvarchar(1));
INSERT INTO SysDefine VALUES(6, 10, '1', '1', '1', 'A01A02A03A04A05A06', 'TD', '012',
  '1','1','1','1','1','1', '1','1','1','1','1','1','1',
  20, 600, 1.1, 33.3,
  1, 83, 0.1, 8.0,
  100, 400, 2.59, 10.35,
  3, 20, 179, 1190,
  0.3, 25.0, 50, 500, 0.56, 5.65,
  70, 130, 70, 130, 70, 180,
  70, 180, 70, 130, 90, 150,
  100, 200, 179, 416,
  0.1, 0.6, 3.0, 7.0, 0.3, 2.4, 50, 150,
  3.9, 7.2, 3.9, 7.2, 3.9, 10.0,
  3.9, 10.0, 3.9, 7.2, 5.0, 8.3,
  2.6, 5.2, 0.56, 1.69,
  0, 1, 0, 0, 1, 4, 0,
  '1','1','1','1','1','1', '1','1','1','1','1',
  0, '1','1','1','1', '1','1');

CREATE TABLE SoftwareSetting(DateFormat nvarchar(1), TimeFormat nvarchar(1), LangNo int, ShowQC nvarchar(1));
INSERT INTO SoftwareSetting VALUES('0', '0', 1, '0');

CREATE TABLE Lang(LangNo int, LangID nvarchar(10), LangOrder int);
INSERT INTO Lang VALUES(1, 'en', 1), (2, 'de', 2), (3, 'fr', 3), (4, 'es', 4), (5, 'sl', 5);

CREATE TABLE SupportMeter(MeterID nvarchar(10), MeterName nvarchar(50));
INSERT INTO SupportMeter VALUES('4289', 'BG Meter 4289'), ('4277', 'Multi Meter 4277');

CREATE TABLE UserProfile(UserNo integer primary key autoincrement, UserID nvarchar(50), Birthday nvarchar(10), Gender int,
  Height float NULL, Weight float NULL, HeightUnit nvarchar(1) DEFAULT '0', WeightUnit nvarchar(1) DEFAULT '0',
  IsClearMeterRec nvarchar(1) DEFAULT '0', IsPowerOff nvarchar(1) DEFAULT '0',
  TG_BGGen_Lo int, TG_BGGen_Hi int, TG_BGAC_Lo int, TG_BGAC_Hi int, TG_BGPC_Lo int, TG_BGPC_Hi int,
  TG_BGExercise_Lo int, TG_BGExercise_Hi int, TG_BGFasting_Lo int, TG_BGFasting_Hi int, TG_BGBedTime_Lo int, TG_BGBedTime_Hi int,
  TG_KT_Lo float, TG_KT_Hi float, TG_CHOL_Lo int, TG_CHOL_Hi int, TG_UA_Lo float, TG_UA_Hi float, TG_Lac_Lo float, TG_Lac_Hi float,
  TG_TG_Lo float, TG_TG_Hi float,
  TG_BGGen_Lo_1 float, TG_BGGen_Hi_1 float, TG_BGAC_Lo_1 float, TG_BGAC_Hi_1 float, TG_BGPC_Lo_1 float, TG_BGPC_Hi_1 float,
  TG_BGExercise_Lo_1 float, TG_BGExercise_Hi_1 float, TG_BGFasting_Lo_1 float, TG_BGFasting_Hi_1 float, TG_BGBedTime_Lo_1 float, TG_BGBedTime_Hi_1 float,
  TG_CHOL_Lo_1 float, TG_CHOL_Hi_1 float, TG_UA_Lo_2 int, TG_UA_Hi_2 int, TG_TG_Lo_1 float, TG_TG_Hi_1 float,
  B_MaxDose float DEFAULT 0, B_DIA float DEFAULT 0, B_ISF float DEFAULT 0, B_ICR float DEFAULT 0, B_BGTarget int DEFAULT 0,
  BGUnit nvarchar(1), KTUnit nvarchar(1), CHOLUnit nvarchar(1), UAUnit nvarchar(1), LacUnit nvarchar(1), HbUnit nvarchar(1), HCTUnit nvarchar(1), TGUnit nvarchar(1),
  BP_Unit nvarchar(10) DEFAULT '', IRT_Unit nvarchar(10) DEFAULT '', WS_Unit nvarchar(10) DEFAULT '',
  IsExistUserPic int NOT NULL DEFAULT 0, UserPicExName nvarchar(10) DEFAULT '', Notes nvarchar(500) DEFAULT '');

CREATE TABLE UserQuery(UserNo int, ShowBG nvarchar(1), ShowKT nvarchar(1), ShowCHOL nvarchar(1), ShowTG nvarchar(1), ShowUA nvarchar(1),
  ShowLAC nvarchar(1), ShowA1C nvarchar(1), ShowCarbs nvarchar(1), ShowExercise nvarchar(1), ShowMedication nvarchar(1), ShowInjection nvarchar(1),
  DatePeriod int, FromDate nvarchar(10), EndDate nvarchar(10), ShowTagGen nvarchar(1), ShowTagAC nvarchar(1), ShowTagPC nvarchar(1),
  ShowTagFasting nvarchar(1), ShowTagExercise nvarchar(1), ShowTagBedTime nvarchar(1));

CREATE TABLE UserConnect(UserNo int, ConWay nvarchar(1), ConNote nvarchar(100));

CREATE TABLE MeterMapping(meterSN nvarchar(16), UserNo int, lastRawByte blob NOT NULL, oneRec int,
  isSupportMPUnit bit, isSupportDTExpression bit, isSupportTargetRange bit, mDate nvarchar(10), mTime nvarchar(8));

CREATE TABLE MRecords(RecNo integer primary key autoincrement, UserNo int, mDate nvarchar(10), mTime nvarchar(8), MeterType nvarchar(1),
  Para1Type nvarchar(2), Para1Value nvarchar(10), Para2Type nvarchar(2), Para2Value nvarchar(10), Para3Type nvarchar(2), Para3Value nvarchar(10),
  MeterTag nvarchar(1), PCTag nvarchar(1) DEFAULT '0', OmitTag nvarchar(1) DEFAULT '0', InsulinAmount nvarchar(10), DataFrom nvarchar(1),
  ValueRange nvarchar(1), LastImport nvarchar(1), Notes nvarchar(500) DEFAULT '', IsUpload nvarchar(1) DEFAULT 0, SN nvarchar(16));

CREATE TABLE DailyRecords(DRecNo integer primary key autoincrement, UserNo int, mDate nvarchar(10), mTime nvarchar(8), DailyType nvarchar(1),
  mValue float, InjectType nvarchar(2) NULL, MedicationName nvarchar(100) NULL, ExerciseMode nvarchar(2) NULL, Notes nvarchar(500) DEFAULT '');

CREATE TABLE MsgRecords(AutoID integer primary key autoincrement, UserNo int, MsgNo int, IsRead bit, CreateDate nvarchar(10), CreateTime nvarchar(5),
  Amount int, StartDate nvarchar(10), EndDate nvarchar(10), KetURL nvarchar(200));

CREATE TABLE MsgDefine(MsgNo int, Msg nvarchar(200), reserveDay int);
INSERT INTO MsgDefine VALUES(1, 'Readings above 240 mg/dL', 30);

CREATE TABLE Message(UserNo int, Msg nvarchar(200));

CREATE TABLE CloudURL(URLName nvarchar(50), URL nvarchar(200), URLOrder int);
INSERT INTO CloudURL VALUES('Demo Site', 'http://203.0.113.23/demo/DeliverData/GetGatewayData.aspx', 1), ('Other', 'http://127.0.0.1:8765/', 2);

CREATE TABLE ReferenceValue(LangNo int, MeterType nvarchar(1), Para1Type nvarchar(2), IsLite nvarchar(1), DataType nvarchar(1), Title nvarchar(100), Content nvarchar(500));
INSERT INTO ReferenceValue VALUES
  (1, '0', '0', '1', '0', 'Fasting:', '70-99 mg/dL'), (1, '0', '0', '1', '0', '2 h after a meal:', 'below 140 mg/dL'),
  (1, '0', '7', '1', '0', 'Blood ketone:', 'below 0.6 mmol/L'), (1, '0', '8', '1', '0', 'Uric acid:', '2.5-7.0 mg/dL'),
  (1, '0', '9', '1', '0', 'Total cholesterol:', 'below 200 mg/dL'), (1, '0', 'C', '1', '0', 'Lactate at rest:', '0.5-2.2 mmol/L'),
  (1, '0', 'D', '1', '0', 'Triglycerides:', 'below 150 mg/dL'), (1, '0', '0', '1', '1', 'Reference values for adults; ', 'ask your doctor for your own targets.');
