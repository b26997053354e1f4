-- Schema of the app's local database. Each table holds one row type (the type name without
-- "Row"); SyncState is Current after a sync, Created/Modified/Deleted while a local change waits
-- for the next sync, Error when the server refused it (SyncMessage holds its reason).
CREATE TABLE IF NOT EXISTS SyncInfo (Name TEXT PRIMARY KEY, Value TEXT);

CREATE TABLE IF NOT EXISTS AppParameter (RowId INTEGER PRIMARY KEY, SyncState TEXT NOT NULL DEFAULT 'Current', SyncMessage TEXT,
    Name TEXT, Value TEXT);

CREATE TABLE IF NOT EXISTS EmpDailySchedule (RowId INTEGER PRIMARY KEY, SyncState TEXT NOT NULL DEFAULT 'Current', SyncMessage TEXT,
    AccountDate TEXT, ScheduleCode TEXT, PlannedHours REAL, PlannedStart TEXT, PlannedEnd TEXT, IsManualResultsBased INTEGER,
    DayStatus TEXT, IsEditable INTEGER, IsConfirmable INTEGER, Confirmed INTEGER, SyncRequiredRes TEXT);

CREATE TABLE IF NOT EXISTS TimePersDiaryClocking (RowId INTEGER PRIMARY KEY, SyncState TEXT NOT NULL DEFAULT 'Current', SyncMessage TEXT,
    AccountDate TEXT, TimeType TEXT, AbsenceType TEXT, StartTime TEXT, EndTime TEXT, Note TEXT);

CREATE TABLE IF NOT EXISTS TimePersDiaryResult (RowId INTEGER PRIMARY KEY, SyncState TEXT NOT NULL DEFAULT 'Current', SyncMessage TEXT,
    AccountDate TEXT, WageCode TEXT, WageName TEXT, WageType TEXT, WageHours REAL);

CREATE TABLE IF NOT EXISTS TimeRegNotes (RowId INTEGER PRIMARY KEY, SyncState TEXT NOT NULL DEFAULT 'Current', SyncMessage TEXT,
    AccountDate TEXT, NoteText TEXT);

CREATE TABLE IF NOT EXISTS HolidayRequest (RowId INTEGER PRIMARY KEY, SyncState TEXT NOT NULL DEFAULT 'Current', SyncMessage TEXT,
    DateFrom TEXT, DateTo TEXT, AbsenceType TEXT, AbsenceTypeName TEXT, Status TEXT, Reason TEXT);

CREATE TABLE IF NOT EXISTS ProjectTransaction (RowId INTEGER PRIMARY KEY, SyncState TEXT NOT NULL DEFAULT 'Current', SyncMessage TEXT,
    AccountDate TEXT, ProjectId TEXT, ProjectName TEXT, Activity TEXT, InternalQuantity REAL, Description TEXT);

CREATE TABLE IF NOT EXISTS WorkOrderCoding (RowId INTEGER PRIMARY KEY, SyncState TEXT NOT NULL DEFAULT 'Current', SyncMessage TEXT,
    AccountDate TEXT, OrderNo TEXT, OrderDescription TEXT, WageCode TEXT, Quantity REAL, Description TEXT);

CREATE TABLE IF NOT EXISTS TimeBalanceValue (RowId INTEGER PRIMARY KEY, SyncState TEXT NOT NULL DEFAULT 'Current', SyncMessage TEXT,
    AccountDate TEXT, BalanceDescription TEXT, BalanceValue REAL);

CREATE TABLE IF NOT EXISTS AbsenceLimit (RowId INTEGER PRIMARY KEY, SyncState TEXT NOT NULL DEFAULT 'Current', SyncMessage TEXT,
    AbsenceType TEXT, AbsenceTypeName TEXT, Entitlement REAL, Approved REAL, Requested REAL, Remaining REAL);

CREATE TABLE IF NOT EXISTS Project (RowId INTEGER PRIMARY KEY, SyncState TEXT NOT NULL DEFAULT 'Current', SyncMessage TEXT,
    ProjectId TEXT, Name TEXT);

CREATE TABLE IF NOT EXISTS WorkOrder (RowId INTEGER PRIMARY KEY, SyncState TEXT NOT NULL DEFAULT 'Current', SyncMessage TEXT,
    OrderNo TEXT, Description TEXT);

CREATE TABLE IF NOT EXISTS WageCode (RowId INTEGER PRIMARY KEY, SyncState TEXT NOT NULL DEFAULT 'Current', SyncMessage TEXT,
    WageCode TEXT, Name TEXT, WageType TEXT);

CREATE TABLE IF NOT EXISTS AbsenceType (RowId INTEGER PRIMARY KEY, SyncState TEXT NOT NULL DEFAULT 'Current', SyncMessage TEXT,
    AbsenceType TEXT, Name TEXT, WageCode TEXT);

CREATE INDEX IF NOT EXISTS IX_Clocking_Date ON TimePersDiaryClocking (AccountDate);
CREATE INDEX IF NOT EXISTS IX_Result_Date ON TimePersDiaryResult (AccountDate);
CREATE INDEX IF NOT EXISTS IX_Schedule_Date ON EmpDailySchedule (AccountDate);
CREATE INDEX IF NOT EXISTS IX_Balance_Date ON TimeBalanceValue (AccountDate);
