CREATE TABLE IF NOT EXISTS rewardpointbaseon (
  BaseOnID INT NOT NULL PRIMARY KEY,
  Description VARCHAR(100) NOT NULL
);
INSERT IGNORE INTO rewardpointbaseon VALUES (1, 'Bill total'), (2, 'Product');

CREATE TABLE IF NOT EXISTS rewardpointsetting (
  RewardSettingID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  RewardName VARCHAR(200) NOT NULL,
  PointBaseOn INT NOT NULL,
  CalculatePrice DECIMAL(18,2) NOT NULL DEFAULT 0,
  PerPoint DECIMAL(18,2) NOT NULL DEFAULT 0,
  StartPriceForCalculatePoint DECIMAL(18,2) NOT NULL DEFAULT 0,
  IsPointRoundingUp TINYINT NOT NULL DEFAULT 0,
  CalculateIncludeServiceCharge TINYINT NOT NULL DEFAULT 0,
  StartPointTime DATETIME NOT NULL,
  EndPointTime DATETIME NULL,
  Activated TINYINT NOT NULL DEFAULT 1,
  Deleted TINYINT NOT NULL DEFAULT 0,
  UpdateDate DATETIME NULL,
  UpdateBy INT NULL
);

CREATE TABLE IF NOT EXISTS branch (
  BranchID INT NOT NULL PRIMARY KEY,
  BranchName VARCHAR(100) NOT NULL
);

CREATE TABLE IF NOT EXISTS rewardpointbranch (
  RewardSettingID INT NOT NULL,
  BranchID INT NOT NULL,
  PRIMARY KEY (RewardSettingID, BranchID)
);
