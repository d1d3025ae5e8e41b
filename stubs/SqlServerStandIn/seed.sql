-- Stand-in seed of the legacy WTData database: what a user needs to begin (the admin with every right,
-- the roles, one site). Admin's password is "admin"; its PHash comes from AppUser.CreatePasswordHash.
-- The model reads the version table while it is built, so it comes before the model's tables.
CREATE TABLE IF NOT EXISTS "WTData" (
    "MainVersion" INTEGER NOT NULL,
    "Version" INTEGER NOT NULL,
    "Release" datetime NULL,
    "Language" TEXT NULL,
    "CatDownCompMainVersion" INTEGER NOT NULL,
    "CatDownCompVersion" INTEGER NOT NULL,
    CONSTRAINT "PK_WTData" PRIMARY KEY ("MainVersion", "Version")
);
INSERT INTO WTData (MainVersion, Version, Language, CatDownCompMainVersion, CatDownCompVersion) VALUES (9, 9, 'en-us', 0, 0);
-- tables of the EF model
INSERT INTO AppUserRoles (UserRoleId, UserRole) VALUES (1, 'admins'), (2, 'users');
INSERT INTO AppUsers (AppUserId, Name, PHash) VALUES (1, 'Admin', 'UyTkZKEtCF1KwqJynfgK5N51jS8fphMG');
INSERT INTO AppUserRoleLinks (AppUserId, UserRoleId) VALUES (1, 1);
-- The rights of WtRight: Name is the enum name, AppRightId its value.
INSERT INTO AppUserRights (AppRightId, Name, Description) VALUES
  (1, 'WtAdmin', 'WtAdmin'),
  (2, 'VIEW_ADMIN_MENU', 'VIEW_ADMIN_MENU'),
  (3, 'AllowEditRoles', 'AllowEditRoles'),
  (4, 'AllowEditTools', 'AllowEditTools'),
  (5, 'SettingsCompanyEdit', 'SettingsCompanyEdit'),
  (6, 'SecurityPageStorageClients', 'SecurityPageStorageClients'),
  (7, 'ARTICLES', 'ARTICLES'),
  (8, 'Components', 'Components'),
  (9, 'Tools', 'Tools'),
  (10, 'ToolRead', 'ToolRead'),
  (11, 'ToolsView', 'ToolsView'),
  (12, 'ToolsEdit', 'ToolsEdit'),
  (13, 'T1_Grids_Tools', 'T1_Grids_Tools'),
  (14, 'HeadOpRead', 'HeadOpRead'),
  (15, 'CreateTransactions', 'CreateTransactions'),
  (16, 'Location', 'Location'),
  (17, 'Location_Edit', 'Location_Edit'),
  (18, 'Job', 'Job'),
  (19, 'Job_Add', 'Job_Add'),
  (20, 'Job_Delete', 'Job_Delete'),
  (21, 'Mobile_ToolListHeaders_Read', 'Mobile_ToolListHeaders_Read'),
  (22, 'Mobile_ToolListHeaders_Write', 'Mobile_ToolListHeaders_Write'),
  (23, 'Mobile_ToolLists_Read', 'Mobile_ToolLists_Read'),
  (24, 'Mobile_ToolPartList_Read', 'Mobile_ToolPartList_Read'),
  (25, 'Revision_Circulate', 'Revision_Circulate'),
  (26, 'Revision_Promote', 'Revision_Promote'),
  (27, 'Revision_Finish', 'Revision_Finish'),
  (28, 'Revision_Unfinish', 'Revision_Unfinish'),
  (29, 'PCS_JC00_W', 'PCS_JC00_W'),
  (30, 'PCS_JC10_W', 'PCS_JC10_W'),
  (31, 'PCS_JC20_W', 'PCS_JC20_W'),
  (32, 'PCS_JC30_W', 'PCS_JC30_W'),
  (33, 'PCS_JC40_W', 'PCS_JC40_W'),
  (34, 'PCS_JC50_W', 'PCS_JC50_W'),
  (35, 'PCS_JC60_W', 'PCS_JC60_W'),
  (36, 'PCS_JC70_W', 'PCS_JC70_W'),
  (37, 'PCS_JC80_W', 'PCS_JC80_W');
INSERT INTO AppRoleRightLinks (UserRoleId, AppRightId) SELECT 1, AppRightId FROM AppUserRights;
INSERT INTO Sites (Nr, Name) VALUES (1, 'Main');
INSERT INTO SiteUserRoleLinks (SiteNr, UserRoleId) VALUES (1, 1), (1, 2);
-- process manager, logistics: lookup rows, parts and site parts, a machine with places and jobs
INSERT OR IGNORE INTO AccountTypes (Nr, Caption) VALUES (1, 'Stock'), (2, 'Availability'), (3, 'Orders'), (4, 'Inflow'), (5, 'Outflow');
INSERT OR IGNORE INTO TypeOfLogisticsState (ID, Caption) VALUES (-1, 'None'), (0, 'Done'), (1, 'Planned'), (2, 'Active');
INSERT OR IGNORE INTO ActionTypes (Nr, Caption) VALUES (1, 'Issue'), (2, 'Return'), (3, 'Purchase'), (4, 'Receive'), (5, 'IncreaseInventory'), (6, 'ReduceInventory'),
  (7, 'Cancel'), (8, 'Extra'), (9, 'Transfer'), (10, 'Pass'), (11, 'Scrap'), (12, 'ExternalService');
INSERT OR IGNORE INTO LocationTypes (LocationTypeId, Name) VALUES (1, 'Location'), (2, 'Tool crib'), (3, 'Machine'), (4, 'Magazine'), (5, 'Storage place'), (6, 'Tool cart');
INSERT OR IGNORE INTO JobStatus (ID, Caption) VALUES (0, 'Created'), (10, 'Planned'), (20, 'Approved'), (30, 'Tool list'), (40, 'Tools prepared'), (50, 'Started'), (60, 'Tools mounted'), (70, 'Running'), (80, 'Finished');
INSERT OR IGNORE INTO TypeOfJobMaster (ID, Caption) VALUES (1, 'Easy'), (2, 'Brutto'), (3, 'Netto'), (4, 'Full'), (5, 'ToolSite'), (6, 'StatusJob');
INSERT INTO JobMaster (Id, Name, JobType) VALUES (7001, 'Easy jobs', 1);
INSERT INTO JobSteps (JobMasterId, JobStep) VALUES (7001, 0), (7001, 10);
INSERT INTO Locations (LocationId, Name, LocationTypeId, UpLocationId, JobMasterId) VALUES (7001, 'Machine 7001', 3, NULL, 7001), (7002, 'Magazine 7001', 4, 7001, NULL);
INSERT INTO LocationPlaces (Id, LocationId, Dim1, Name) VALUES (7001, 7002, 1, 'P1'), (7002, 7002, 2, 'P2');
INSERT INTO Jobs (Id, Status, MLocationId, OrderNo, Qty) VALUES (7001, 0, 7001, 'A-7001', 5), (7002, 0, 7001, 'A-7002', 1);
INSERT INTO Masks (Nr, Code, Text) VALUES (7001, 'M7001', 'Inserts');
INSERT INTO Parts (ID, Nr, MaskNr, WearPart, UNr, UID, MID, Descript) VALUES (7001, 7001, 7001, 1, 7001, 'WP-7001', 'MID-7001', 'Insert'), (7002, 7002, 7001, 0, 7002, '', 'MID-7002', 'Holder');
INSERT INTO SiteParts (SiteNr, PartId, Stock, Available, Price, OrderMin, Place) VALUES (1, 7001, 0, 0, 2.5, 10, 'R7-1'), (1, 7002, 0, 0, 40, 20, 'R7-2');
INSERT INTO Commissions (Nr, Caption, State) VALUES (7001, 'Order 7001', 1);
-- grid filters: one shared filter of context 1
INSERT INTO Filters (Id, Context, Caption, XmlInfo) VALUES (8001, 1, 'Inserts', '<Filter Column="Descript" Value="Insert" />');
-- tool master data, core data, CNC archive: the lookup rows tool and part queries join; the user
-- folders under the database's folder (files/, nc/); a tool, part and tool lists whose info links name files
-- there; an NC machine, an 'nc' file type and an NC folder, open to the roles admins and users
INSERT OR IGNORE INTO Groups (ID, OwnerNr, Nr, Name1) VALUES (0, 0, 0, 'None');
INSERT OR IGNORE INTO Owner (Nr, OName) VALUES (0, 'Own');
INSERT OR IGNORE INTO Masks (Nr, Code, Text) VALUES (2, 'M2', 'Cutters'), (6001, 'M6001', 'Drills');
INSERT OR IGNORE INTO TypeOfMatchMode (ID, Caption) VALUES (0, 'None');
INSERT OR IGNORE INTO TypeOfRotation (ID, Caption) VALUES (0, 'None'), (1, 'Right'), (2, 'Left');
INSERT OR IGNORE INTO TypeOfWearPart (ID, Caption) VALUES (0, 'No'), (1, 'Yes');
INSERT OR IGNORE INTO TypeOfAssemblyState (ID, Caption) VALUES (0, 'None'), (1, 'Assembled');
INSERT INTO DataPaths (Nr, DPName, DisplayName, DataPath) SELECT 6001, 'FileServerPath', 'File server', rtrim(file, replace(file, '/', '')) || 'files' FROM pragma_database_list WHERE name = 'main';
INSERT INTO DataPaths (Nr, DPName, DisplayName, DataPath) SELECT 6002, 'PresettDataExcg', 'Presetting exchange', DataPath || '/Presetting/Exchange' FROM DataPaths WHERE Nr = 6001;
INSERT INTO Tools (Nr, Descript, MaskNr, StockState, Drawing, ToolInfoLink, ToolInfoLink1, ToolInfoLink2, ToolInfoLink3)
  VALUES (6001, 'I6 drill', 6001, 1, X'89504E470D0A1A0A0000000D4948445200000002000000020802000000FDD49A730000001149444154789C63F8CFC000440C60F23F001BF203FDF3E74BB10000000049454E44AE426082', 'tool6001.pdf', 'tool6001.png', '.\tool6001.stl', 'tool6001.step');
INSERT INTO PartPics (ID, Nr, PicDetail) VALUES (6001, 6001, X'89504E470D0A1A0A0000000D4948445200000002000000020802000000FDD49A730000001149444154789C63F8CFC000440C60F23F001BF203FDF3E74BB10000000049454E44AE426082');
INSERT INTO Parts (ID, Nr, MaskNr, Descript, PartPicID, InfoLink, InfoLink1, InfoLink2, InfoLink3)
  VALUES (6001, 6001, 6001, 'I6 insert', 6001, 'part6001.pdf', 'part6001.png', 'part6001.stl', 'part6001.step');
INSERT INTO ToolParts (ToolNr, Pos, PartID, Nbr) VALUES (6001, 1, 6001, 1);
INSERT INTO ToolLists (Nr, Ident, Descript, InfoLink) VALUES (6001, 'I6-IMAGE', 'info link image', 'list6001.png'), (6002, 'I6-PDF', 'info link pdf', 'list6002.pdf');
INSERT INTO NCMachines (Nr, Name, CommandExe, CommandParams) SELECT 6001, 'I6 mill', '/bin/true', DataPath || '/nc/%NCFolderName%.xls' FROM DataPaths WHERE Nr = 6001;
INSERT INTO NCObjectVerbs (Nr, Name) VALUES (1, 'Modify'), (3, 'Retrieve'), (6, 'Delete'), (13, 'Rename');
INSERT INTO NCObjectTypes (Nr, Caption, FileExtension, EnableRCTool, FileIcon) VALUES (6001, 'NC program', 'nc', 0, X'89504E470D0A1A0A0000000D4948445200000002000000020802000000FDD49A730000001149444154789C63F8CFC000440C60F23F001BF203FDF3E74BB10000000049454E44AE426082');
INSERT INTO NCObjectTypeVerbs (NCObjectTypeNr, NCObjectVerbNr) VALUES (6001, 1), (6001, 3), (6001, 13);
INSERT INTO NCMachinePath (NCMachineNr, NCObjectTypeNr, FilePath) SELECT 6001, 6001, DataPath || '/nc' FROM DataPaths WHERE Nr = 6001;
INSERT INTO NCFolderStati (Nr, Pos, Descript) VALUES (6001, 1, 'Released');
INSERT INTO NCFolders (Nr, NCMachineNr, Name, No, NCFolderStatusNr, Picture) VALUES (6001, 6001, 'I6-Folder', 1, 6001, X'89504E470D0A1A0A0000000D4948445200000002000000020802000000FDD49A730000001149444154789C63F8CFC000440C60F23F001BF203FDF3E74BB10000000049454E44AE426082');
INSERT INTO NCRoleMachines (UserRoleId, NCMachineNr) VALUES (1, 6001), (2, 6001);
INSERT INTO NCRoleObjectTypes (UserRoleId, NCObjectTypeNr) VALUES (1, 6001), (2, 6001);
INSERT INTO NCRoleFolderStati (UserRoleId, NCFolderStatusNr) VALUES (1, 6001), (2, 6001);
INSERT OR IGNORE INTO RCStates (ID, name) VALUES (1, 'Editable'), (2, 'Released'), (3, 'Locked'), (4, 'Archived');
-- CNC archive screen: pdf and png file types for NC folder 6001's machine, so the content viewer has PDF and image files
INSERT INTO NCObjectTypes (Nr, Caption, FileExtension, EnableRCTool) VALUES (6002, 'PDF document', 'pdf', 0), (6003, 'Picture', 'png', 0);
INSERT INTO NCMachinePath (NCMachineNr, NCObjectTypeNr, FilePath) SELECT 6001, t.Nr, DataPath || '/nc' FROM DataPaths, NCObjectTypes t WHERE DataPaths.Nr = 6001 AND t.Nr IN (6002, 6003);
INSERT INTO NCRoleObjectTypes (UserRoleId, NCObjectTypeNr) VALUES (1, 6002), (2, 6002), (1, 6003), (2, 6003);
