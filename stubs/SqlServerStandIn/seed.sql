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
