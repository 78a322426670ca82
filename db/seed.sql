-- Seed data: what the start, the login and the client cache need. The passwords are the Base64 of the
-- SHA1 of the UTF-8 password, as LoginBO.CheckUser compares them; both users start with the empty
-- password (the value a password reset gives). DownLoader is the user the login dialog checks the
-- connection with.
INSERT INTO SYS_ROLETYPE (ID, ROLETYPE, DESCRIPTION) VALUES ('6f2c1b8e-0000-4000-8000-000000000001', 0, '系统管理员');
INSERT INTO SYS_ROLES (ID, ROLECODE, ROLENAME, ROLETYPE, CANDELETE, CANMODIFY, DRTCODE) VALUES ('6f2c1b8e-0000-4000-8000-000000000002', '01', '系统管理员', 0, 1, 1, '');
INSERT INTO SYS_USERS (ID, USERNAME, TRUENAME, PASSWORD, USERROLE, CANDELETE, CANMODIFY, INVALIDDATE) VALUES ('6f2c1b8e-0000-4000-8000-000000000003', 'admin', '系统管理员', '2jmj7l5rSw0yVb/vlWAYkK/YBwk=', '01', 1, 1, '2099-12-31 00:00:00');
INSERT INTO SYS_USERS (ID, USERNAME, TRUENAME, PASSWORD, USERROLE, CANDELETE, CANMODIFY, INVALIDDATE) VALUES ('6f2c1b8e-0000-4000-8000-000000000004', 'DownLoader', 'DownLoader', '2jmj7l5rSw0yVb/vlWAYkK/YBwk=', '01', 0, 0, '2099-12-31 00:00:00');

-- The view type the content of a setup names (SYS_SOLCONTENT.TYPEFALG): main/sub data entry, designed
-- and run by the controls of Cyroto.Norm.UniversalNorm.dll (Agent.OpenDesigner / OpenRuntime).
INSERT INTO SYS_SOLFORDERTYPE (ID, TYPEFALG, DESCRIPTION, IDEDLL, IDECLASS, RUNDLL, RUNCLASS, SCDL) VALUES ('6f2c1b8e-0000-4000-8000-000000000005', '@MAINSUBINPUTRUN', '主从录入', 'Cyroto.Norm.UniversalNorm.dll', 'Cyroto.Norm.UniversalNorm.NewDataInputDesigner', 'Cyroto.Norm.UniversalNorm.dll', 'Cyroto.Norm.UniversalNorm.NewDataInputRuntime', '0');
