INSERT INTO [Scans] ([ScansId], [CreatedOn]) VALUES (1, '2026-11-20 09:00:00');
INSERT INTO [Scans] ([ScansId], [CreatedOn]) VALUES (2, '2026-12-01 09:00:00');
INSERT INTO [Scans] ([ScansId], [CreatedOn]) VALUES (3, '2026-12-15 09:00:00');
INSERT INTO [Scan] ([ScanId], [ScansId], [RefId], [VulnerabilityLevel], [HostName], [IP], [OS]) VALUES
    (1, 1, NULL, 9, 'web01', '192.0.2.10', 'Windows Server 2019'),
    (2, 1, NULL, 3, 'desk01', '192.0.2.21', 'Windows 10'),
    (3, 2, 7, 6, 'mail01', '192.0.2.12', 'Debian 12'),
    (4, 2, NULL, 2, 'desk02', '192.0.2.22', 'Windows 11'),
    (1, 3, NULL, 8, 'web01', '192.0.2.10', 'Windows Server 2019'),
    (2, 3, NULL, 0, 'desk01', '192.0.2.21', 'Windows 10'),
    (7, 3, NULL, 0, 'mail01', '192.0.2.12', 'Debian 12'),
    (8, 3, NULL, 0, 'printer01', '192.0.2.30', 'Embedded');
