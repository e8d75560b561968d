-- Convert.mdb: the scale list, the matching rules, the converter suffixes and the PLU file presets.
CREATE TABLE ScaleList (
    SıraNo INTEGER PRIMARY KEY AUTOINCREMENT,
    IP TEXT,
    Port INTEGER
);

CREATE TABLE MatchingRules (
    SıraNo INTEGER PRIMARY KEY AUTOINCREMENT,
    DataArea TEXT,
    TextValue TEXT,
    TableValue TEXT
);

CREATE TABLE ConverterSuffix (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    AğırlıklıÜrünFlag TEXT,
    AdetliÜrünFlag TEXT,
    AğırlıklıEtiketFormatı TEXT,
    AdetliEtiketFormatı TEXT
);

-- One row per PLU file: its layout (an XML file beside the program, without .xml), the file name,
-- the line the import starts at, and the folder the file is read from.
CREATE TABLE PLULine (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    Şablon TEXT,
    "PLU Dosyası" TEXT,
    "PLU Satırı" INTEGER,
    Klasör TEXT
);
