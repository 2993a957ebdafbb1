CREATE TABLE [Scans] (
    [ScansId] INTEGER PRIMARY KEY,
    [CreatedOn] DATETIME NOT NULL
);

CREATE TABLE [Scan] (
    [ScanId] INTEGER NOT NULL,
    [ScansId] INTEGER NOT NULL REFERENCES [Scans] ([ScansId]),
    [RefId] INTEGER NULL,
    [VulnerabilityLevel] INTEGER NOT NULL,
    [HostName] NVARCHAR(255),
    [IP] NVARCHAR(50),
    [OS] NVARCHAR(255)
);
