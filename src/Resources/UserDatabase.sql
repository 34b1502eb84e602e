-- UserDatabase: player tables (Tbl_*) holding a new player state and the five starting deck units
CREATE TABLE Tbl_Data_Int (Id INTEGER PRIMARY KEY NOT NULL, Data INTEGER NOT NULL DEFAULT 0);
CREATE TABLE Tbl_Data_Str (Id INTEGER PRIMARY KEY NOT NULL, Data TEXT);
CREATE TABLE Tbl_Stage (Game_Mode INTEGER NOT NULL, Stage_Id INTEGER NOT NULL, Stage_Data INTEGER NOT NULL DEFAULT 0, PRIMARY KEY (Game_Mode, Stage_Id));
CREATE TABLE Tbl_Score (Score INTEGER NOT NULL DEFAULT 0, Name TEXT, CountryCode TEXT, InsertTime TEXT);
CREATE TABLE Tbl_User_Item (category_id INTEGER NOT NULL, item_id INTEGER NOT NULL, use_flag INTEGER NOT NULL DEFAULT 0, name TEXT, state01 INTEGER NOT NULL DEFAULT 0, state02 INTEGER NOT NULL DEFAULT 0, state03 INTEGER NOT NULL DEFAULT 0, state04 INTEGER NOT NULL DEFAULT 0, state05 INTEGER NOT NULL DEFAULT 0, PRIMARY KEY (category_id, item_id));
CREATE TABLE Tbl_User_Unit (id INTEGER PRIMARY KEY AUTOINCREMENT, unit_id INTEGER NOT NULL, unit_level INTEGER NOT NULL DEFAULT 1, isdeck INTEGER NOT NULL DEFAULT 0, arms INTEGER NOT NULL DEFAULT -1, exp INTEGER NOT NULL DEFAULT 0);
CREATE TABLE Tbl_User_Arms (id INTEGER PRIMARY KEY AUTOINCREMENT, arms_id INTEGER NOT NULL, unit INTEGER NOT NULL DEFAULT 0);
INSERT INTO Tbl_Data_Int VALUES
(0,0),(1,0),(2,5),(3,1),(4,0),(5,0),(6,0),(7,0),(8,0),(9,1),
(10,1),(11,0),(12,0),(13,0),(14,0),(15,0),(16,0),(17,1),(18,35),(19,-1),
(20,0),(21,0),(22,0),(23,0),(24,0),(25,0),(26,0),(27,0),(28,0),(29,0),
(30,0),(31,0),(32,0),(33,0),(34,0),(35,0),(36,0),(37,0),(38,0),(39,0),
(40,1),(41,-1),(42,-1),(43,0),(44,0),(45,0),(46,0),(47,0),(48,0),(49,0);
INSERT INTO Tbl_Data_Str VALUES
(0,''),(1,''),(2,'0'),(3,'0'),(4,'0'),(5,'');
INSERT INTO Tbl_User_Unit (unit_id,unit_level,isdeck,arms,exp) VALUES
(1,1,1,-1,0),
(2,1,2,-1,0),
(3,1,3,-1,0),
(4,1,4,-1,0),
(5,1,5,-1,0);
