-- admin: back-office accounts. ModifyData.admin reads a row back by position (row[0..8]); the
-- read procedures also return isSbwAdmin under its other name isCalderoAdmin.
CREATE TABLE admin (
    pkId INT AUTO_INCREMENT PRIMARY KEY,
    adminName VARCHAR(100) NOT NULL,
    fullName VARCHAR(100) NULL,
    password VARCHAR(100) NULL,
    allowAllAssign INT NULL DEFAULT 0,
    allowEditOthersAdmin INT NULL DEFAULT 0,
    isEqualAdmin INT NULL DEFAULT 0,
    allowLogin INT NULL DEFAULT 0,
    isSbwAdmin INT NULL DEFAULT 0
);

-- aspProperty: hosting properties, one row (sbwFunctionControle reads Rows[0]); SQL Server's
-- float is MariaDB's DOUBLE.
CREATE TABLE aspProperty (
    pkId INT AUTO_INCREMENT PRIMARY KEY,
    url VARCHAR(100) NULL,
    space INT NULL DEFAULT 0,
    usedImagesSpace DOUBLE NULL DEFAULT 0,
    usedBackupSpace DOUBLE NULL DEFAULT 0,
    usedSpace DOUBLE NULL DEFAULT 0,
    buildByAsp VARCHAR(200) NULL
);

-- board: 公告 (Model/Boards.cs reads pkid, name, BoardContent). Columns in the order ModifyData.board
-- reads them back by position.
CREATE TABLE board (
    pkId INT AUTO_INCREMENT PRIMARY KEY,
    name VARCHAR(500) NOT NULL DEFAULT '',
    boardContent LONGTEXT NULL,
    bigClassId INT NOT NULL DEFAULT 0,
    ordering INT NOT NULL DEFAULT 0,
    IsTop INT NOT NULL DEFAULT 0,
    showDay INT NOT NULL DEFAULT 0,
    gate INT NOT NULL DEFAULT 0,
    gradeId INT NOT NULL DEFAULT 1,
    userId INT NOT NULL DEFAULT 0,
    updateIp VARCHAR(100) NOT NULL DEFAULT '',
    updateTime DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    passed INT NOT NULL DEFAULT 0,
    isDuplicated INT NOT NULL DEFAULT 0,
    duplicateFrom VARCHAR(100) NOT NULL DEFAULT '',
    duplicatedPkId INT NOT NULL DEFAULT 0
);

-- menu (for QueryLayoutTemplateUsedCount): the same table as in the start page's area; IF NOT EXISTS
-- lets whichever block comes first define it.
CREATE TABLE IF NOT EXISTS menu (
    pkId INT AUTO_INCREMENT PRIMARY KEY,
    parentId INT NOT NULL DEFAULT 0,
    name VARCHAR(100) NOT NULL,
    remark VARCHAR(100) NOT NULL DEFAULT '',
    ordering INT NOT NULL DEFAULT 0,
    address VARCHAR(100) NOT NULL DEFAULT '',
    bigClassId INT NOT NULL DEFAULT 0,
    modeId INT NOT NULL,
    gradeId INT NOT NULL DEFAULT 1,
    gate INT NOT NULL DEFAULT 0,
    recorderNum INT NOT NULL DEFAULT 0,
    menuPic VARCHAR(100) NOT NULL DEFAULT '',
    itemId VARCHAR(100) NOT NULL DEFAULT '',
    layoutTemplateId INT NOT NULL DEFAULT 0,
    adminId INT NOT NULL DEFAULT 0,
    displayRoot INT NOT NULL DEFAULT 0,
    userIntercept INT NOT NULL DEFAULT 0,
    interceptNums INT NOT NULL DEFAULT 0,
    columnNum INT NOT NULL DEFAULT 1,
    artDesignTemplateId INT NOT NULL DEFAULT 0,
    contributeSortType INT NOT NULL DEFAULT 0,
    navigate INT NOT NULL DEFAULT 0
);
