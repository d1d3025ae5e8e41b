-- Stand-in for the legacy GalviDex/WTE0 Access data: the tables SYVATO reads, on the SQLite database shared with the service (names as in the service's EF model).
CREATE TABLE IF NOT EXISTS CutMat (ID INT PRIMARY KEY, Basis TEXT, VFaktor SINGLE, HSC_OK BIT, [Auswahl Text] TEXT, Beschreibung TEXT);
CREATE TABLE IF NOT EXISTS Sort (ID INT PRIMARY KEY, Sort TEXT, BaseSort INT);
CREATE TABLE IF NOT EXISTS VcBasis (DMC INT PRIMARY KEY, R0 INT, HSS INT, HM INT, Bemerkung TEXT);
CREATE TABLE IF NOT EXISTS fzBasis (WorkType INT, R INT, BisD SINGLE, fz0 SINGLE);
CREATE TABLE IF NOT EXISTS Param (Name TEXT, Size SINGLE, K1 SINGLE, K2 INT);
CREATE TABLE IF NOT EXISTS Translations (Application TEXT, Object TEXT, Name TEXT, Caption TEXT);
CREATE TABLE IF NOT EXISTS MatClasses (Nr INTEGER PRIMARY KEY, MatGroup2Nr INT, Pos SMALLINT, Description TEXT, Quality TEXT, Dmc TEXT);
CREATE TABLE IF NOT EXISTS Materials (Nr INTEGER PRIMARY KEY, MatClassNr INT, Description TEXT, Quality TEXT, StNr TEXT);
CREATE TABLE IF NOT EXISTS Machines (Nr INTEGER PRIMARY KEY, Name TEXT, SMax SINGLE);
CREATE TABLE IF NOT EXISTS Tools (Nr INTEGER PRIMARY KEY, Descript TEXT, Design TEXT, Sort TEXT, DMC SINGLE, CLength SINGLE, CRadius SINGLE, Teeth SMALLINT, MaskNr SMALLINT, NonMetric BIT);
CREATE TABLE IF NOT EXISTS Parts (Id INTEGER PRIMARY KEY, Nr SMALLINT, Descript TEXT, Design TEXT, Sort TEXT, Dmc SINGLE, Clength SINGLE, Cradius SINGLE, Teeth SMALLINT, MaskNr SMALLINT, NonMetric BIT);
CREATE TABLE IF NOT EXISTS CutData (Nr INTEGER PRIMARY KEY AUTOINCREMENT, PartId INT, ToolNr INT, MatClassNr INT, MaterialNr INT, Ap SINGLE, Ae SINGLE, Dm SINGLE, Rem TEXT, Vc SINGLE, Fz SINGLE, Time SINGLE, P SINGLE, S INT, F SINGLE, Teeth SMALLINT, L SINGLE, Tc SINGLE, Metric BIT, CoolentType INT, TypeOfCut INT);
CREATE TABLE IF NOT EXISTS AppUsers (AppUserId INTEGER PRIMARY KEY, Name TEXT UNIQUE, PHash TEXT, Data BLOB);
CREATE TABLE IF NOT EXISTS AppUserRights (AppRightId INTEGER PRIMARY KEY, Name TEXT UNIQUE, Description TEXT);
CREATE TABLE IF NOT EXISTS AppUserRoles (UserRoleId INTEGER PRIMARY KEY, UserRole TEXT);
CREATE TABLE IF NOT EXISTS AppUserRoleLinks (AppUserId INT, UserRoleId INT, PRIMARY KEY (AppUserId, UserRoleId));
CREATE TABLE IF NOT EXISTS AppRoleRightLinks (UserRoleId INT, AppRightId INT, PRIMARY KEY (UserRoleId, AppRightId));
CREATE TABLE IF NOT EXISTS AppUserSelections (AppUserId INT, Selection TEXT, ValC TEXT, ValL INT, ValB BIT, PRIMARY KEY (AppUserId, Selection));
CREATE TABLE IF NOT EXISTS WTDIDList (WTGUID TEXT, ID INT, AppUserId INT, PTS DATETIME, Param1 TEXT, Param2 TEXT, Param3 TEXT, PRIMARY KEY (WTGUID, ID));

INSERT INTO CutMat (ID, Basis, VFaktor, HSC_OK, [Auswahl Text], Beschreibung) VALUES (1, 'HSS', 1.0, 0, 'HSS', 'Schnellarbeitsstahl'), (2, 'HM', 1.2, 1, 'HM', 'Hartmetall');
INSERT INTO Sort (ID, Sort, BaseSort) VALUES (1, 'HSS', 1), (2, 'HM', 2);
INSERT INTO VcBasis (DMC, R0, HSS, HM, Bemerkung) VALUES (12, 3, 30, 100, 'Baustahl bis 700 N/mm2');
WITH RECURSIVE r(x) AS (SELECT 1 UNION ALL SELECT x + 1 FROM r WHERE x < 72), d(b) AS (VALUES (20), (50), (100), (150))
INSERT INTO fzBasis (WorkType, R, BisD, fz0) SELECT CASE WHEN x < 10 THEN 1 ELSE 4 END, x, b, ROUND((x % 20) * 0.01 + b * 0.001, 3) FROM r, d WHERE x < 10 OR x BETWEEN 21 AND 32 OR x >= 61;
INSERT INTO Param (Name, Size, K1, K2) VALUES ('IK_BOHR', 0, 1.1, 1), ('LD_BOHR', 3, 1.0, 0), ('LD_BOHR', 5, 0.9, -1), ('LD_BOHR', 99, 0.8, -2),
  ('WPL', 0, 0.9, 0), ('FRAES_FAKT', 0, 1.0, 0), ('Drehen', 0, 1.5, 0), ('LD_FRAES', 0, 0.9, -1),
  ('ae_FRAES', 0.1, 1.2, 1), ('ae_FRAES', 0.5, 1.0, 0), ('ae_FRAES', 99, 0.9, -1),
  ('Ausb_FAKT', 0, 1.0, 0), ('LD_Ausb', 3, 1.0, 0), ('LD_Ausb', 6, 0.85, -1), ('ap_Ausb', 0.5, 1.1, 1), ('ap_Ausb', 2, 1.0, 0), ('ap_Ausb', 99, 0.9, -1),
  ('Reib_FAKT', 0, 0.5, 0), ('IK_GEW', 0, 1.1, 0), ('Former_FAKT', 0, 1.2, 0), ('GEW_FAKT', 0, 0.4, 0),
  ('Plan_FAKT', 0, 1.0, 0), ('Plan_fz_FAKT', 0, 1.0, 0), ('HSC_Fakt', 1, 1.5, 1);
INSERT INTO Translations (Application, Object, Name, Caption) VALUES ('SYVATO', 'Msg', '1', 'Fehler bei der Berechnung'),
  ('SYVATO', 'Msg', '2', 'Schnittdaten für {0} ({1}) speichern?'),
  ('SYVATO', 'Msg', '3', 'Der Durchmesser wurde nach der Berechnung geändert. Trotzdem speichern?'),
  ('SYVATO', 'Msg', '4', 'Die Schnittdaten passen nicht zur Bearbeitungsart des Werkzeugs.'),
  ('SYVATO', 'Msg', '5', 'Kein Werkzeug oder Teil gewählt.'),
  ('SYVATO', 'Msg', '6', 'Fehlende oder falsche Berechnungsparameter'),
  ('SYVATO', 'Msg', '7', 'Keine Werkstoffklasse gewählt'),
  ('SYVATO', 'Msg', '8', 'Wert nicht gesetzt: {0}'),
  ('SYVATO', 'Msg', '11', 'Parameter fehlt: {0}'), ('SYVATO', 'Msg', '12', 'Parameter {0} ausserhalb des Bereichs (> {1})'),
  ('SYVATO', 'Msg', '13', 'Parameter {0} kleiner als {1}'), ('SYVATO', 'Msg', '14', 'Ausbohren: ap höchstens D/2 ({0})'),
  ('SYVATO', 'Msg', '15', 'Schnitttiefe grösser als die Ausladung'), ('SYVATO', 'Msg', '16', 'Kein Schneidstoff für Sorte/Ausführung gefunden'),
  ('SYVATO', 'Msg', '17', 'Schneidstoff nicht gefunden'), ('SYVATO', 'Msg', '18', 'Schneidstoff ohne Parameter für diese Werkstoffklasse'),
  ('SYVATO', 'Msg', '19', 'Schnitttiefe grösser als der Durchmesser'), ('SYVATO', 'Msg', '20', 'ae grösser als der Werkzeugdurchmesser');
INSERT INTO MatClasses (Nr, MatGroup2Nr, Pos, Description, Quality, Dmc) VALUES (1, 1, 1, 'Baustahl', 'bis 700 N/mm2', '12');
INSERT INTO Materials (Nr, MatClassNr, Description, Quality, StNr) VALUES (1, 1, 'Baustahl', 'S355J2', '1.0570');
INSERT INTO Machines (Nr, Name, SMax) VALUES (1, 'DMU 50', 8000);
INSERT INTO Tools (Nr, Descript, Design, Sort, DMC, CLength, CRadius, Teeth, MaskNr, NonMetric) VALUES (1, 'VHM-Bohrer D10', 'DIN 6537', 'HM', 10, 40, 0.8, 2, 2, 0);
INSERT INTO Parts (Id, Nr, Descript, Design, Sort, Dmc, Clength, Cradius, Teeth, MaskNr, NonMetric) VALUES (1, 1, 'Schaftfräser D12', 'DIN 6527', 'HM', 12, 30, 0.5, 4, 2, 0);
-- Users (password = name); PHash as the service's CreatePasswordHash. cutter holds CutData_ND, viewer does not.
INSERT INTO AppUsers (AppUserId, Name, PHash, Data) VALUES (11, 'cutter', 'xChUkVroY+VvCIBdaYVellmZFOjaOCIl', NULL), (12, 'viewer', 'xwQl7e0PQrBkCjW0lJfAY/7g0GgMJDlr', NULL);
INSERT INTO AppUserRights (AppRightId, Name, Description) VALUES (100, 'CutData_ND', 'Neue Schnittdaten erfassen');
INSERT INTO AppUserRoles (UserRoleId, UserRole) VALUES (10, 'Schnittdaten');
INSERT INTO AppUserRoleLinks (AppUserId, UserRoleId) VALUES (11, 10);
INSERT INTO AppRoleRightLinks (UserRoleId, AppRightId) VALUES (10, 100);
INSERT INTO AppUserSelections (AppUserId, Selection, ValC, ValL, ValB) VALUES (11, 'SelMachineNr', NULL, 1, 0), (11, 'SelMaterialNr', NULL, 1, 0), (11, 'SelMatClassNr', NULL, 1, 0),
  (12, 'SelMachineNr', NULL, 1, 0), (12, 'SelMaterialNr', NULL, 1, 0), (12, 'SelMatClassNr', NULL, 1, 0);
