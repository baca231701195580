INSERT INTO Person VALUES (1, 'Ann', 'Smith'), (2, 'Bob', 'Jones'), (3, 'Cat', 'Brown');
INSERT INTO Company VALUES (1, 'Acme');
INSERT INTO Office VALUES (1, NULL, 'North'), (2, 1, 'East');
INSERT INTO Patient VALUES (1, 1, 1, '1960-05-01 00:00:00', 'NHS1'), (2, 2, 2, '1970-01-01 00:00:00', 'NHS2');
INSERT INTO CompanyUser VALUES (3, 1, 'Admin');
INSERT INTO Interaction VALUES (1, 1, 'PatientActivation', '2026-01-01 09:00:00', 'on'), (2, 1, 'PatientDeactivation', '2026-03-01 09:00:00', 'off'),
    (3, 1, 'PhonedInCompliance', '2026-01-10 10:00:00', NULL), (4, 2, 'PhonedInCompliance', '2026-02-10 10:00:00', NULL),
    (5, 1, 'ComplianceVIC90', '2026-01-15 10:00:00', NULL), (6, 1, 'ComplianceVIC90', '2026-02-15 10:00:00', NULL),
    (7, 1, 'ComplianceVIC90', '2026-03-15 10:00:00', NULL), (8, 1, 'ESSQuestionnaire', '2026-01-20 10:00:00', NULL),
    (9, 1, 'CustomQuestionnaire', '2026-01-21 10:00:00', NULL), (10, 1, 'ShortFOSQQuestionnaire', '2026-01-22 10:00:00', NULL),
    (11, 1, 'FOSQQuestionnaire', '2026-01-23 10:00:00', NULL), (12, 1, 'FollowUpQuestionnaire', '2026-01-24 10:00:00', NULL),
    (13, 1, 'ComplianceVIC', '2026-01-25 10:00:00', NULL);
INSERT INTO Response VALUES (3, 1, 'Q', 'phoned'), (5, 1, 'Q', 'a'), (6, 1, 'Q', 'b'), (8, 2, 'Dozing?', 'never'), (8, 1, 'Sitting?', 'slight'),
    (9, 1, 'Q', 'custom'), (10, 1, 'Q', 'short'), (11, 1, 'Q', 'fosq'), (12, 1, 'Q', 'follow'), (13, 1, 'Q', 'vic');
INSERT INTO Equipment VALUES (1, 1, 'Mask', 'M1', 'S1', '2026-01-01 09:00:00'), (1, 1, 'Device', 'D1', 'S2', '2026-01-01 09:00:00'),
    (NULL, 1, 'Mask', 'M2', 'S3', '2026-02-01 09:00:00'), (NULL, 2, 'Mask', 'M3', 'S4', '2026-01-31 18:00:00');
INSERT INTO Contact VALUES (1, 1, 'Dr Who', '555');
INSERT INTO DeviceRx VALUES (1, 1, 'CPAP', 8), (2, 1, 'BiLevel', 10);
INSERT INTO HL7Order VALUES (1, 1, 'ORD1', '2026-01-01 08:00:00');
INSERT INTO PatientMessage VALUES (1, 2, 'Call us');
INSERT INTO CustomQuestionnaire VALUES (1, 'Sleep');
INSERT INTO CustomQuestion VALUES (1, 2, 'Naps?'), (1, 1, 'Comfort?');
INSERT INTO PerformanceCheck VALUES (1, 1, 0.5, 'Pass');
INSERT INTO Modem VALUES (1, 'MOD1', 1, 1, 1), (2, 'MOD2', 2, NULL, 0);
INSERT INTO ModemHistory VALUES (1, '2026-01-02 00:00:00', 'Assigned'), (1, '2026-02-02 00:00:00', 'Call'), (2, '2026-01-03 00:00:00', 'Stock');
INSERT INTO CNAMBilling VALUES (1, 1, '2026-01-31 00:00:00', 'B1', 20.5);
INSERT INTO CCBAudit VALUES ('CCB1', 'EA1', '2026-01-01 00:00:00', 'Changed');
INSERT INTO Device VALUES (1, 'SN1', 'AirFlow');
INSERT INTO TherapySpan VALUES (1, '2026-01-01 22:00:00', '2026-01-02 02:00:00', 'CPAP', 8, 180),
    (1, '2026-01-02 03:00:00', '2026-01-02 06:00:00', 'CPAP', 8, 120), (1, '2026-01-03 21:00:00', '2026-01-04 01:00:00', 'BiLevel', 10, 60),
    (2, '2026-01-01 22:00:00', '2026-01-02 02:00:00', 'Vent', 12, 240);
INSERT INTO DownloadReporting VALUES (3, '2026-01-01 00:00:00', '2026-01-04 00:00:00', 1);
INSERT INTO ReportTemplate VALUES (1, 'CPAP AirFlow', 'CPAP', 'AirFlow');
