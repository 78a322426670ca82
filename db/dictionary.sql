-- The data dictionary of the shipped tables, made from the schema as the program's own refreshes make it, so it
-- runs after schema.sql and the seeds: every column of the database in SYS_COLUMNS as 085's 手动刷新列字典 adds
-- it (COLTYPE, NULLABLE, COLLENGHT, DECIMALLEN as it reads them from the column list; DESCRIPTION the column name),
-- the business tables in SYS_TABLES and, as 105's 刷新字典 files them, one SYS_TBLTYPE row each (no type).
-- CANBIZEDIT/CANBIZSEE 1, the default of the program's own column designer (042 NormTager): BizCommon.IsEdit
-- then shows 104's workflow buttons. DISPTYPE is named where the screens read it: IMAGE columns are PICTURE,
-- 085's name for a binary column, which the record dialogs' editor (BizCommonButtonEditor) takes as its picture
-- (file) editor and the list, save and upload code (ListMainForm, FileManage2, UpDownLoaderClass) as a blob
-- column; VARCHAR columns (the IDs) are GUID, the GUID editor that fills and renews a new row's ID; the code columns
-- (those with a code scheme in SYS_CODECOL) are CODE, 085's name for them. 085's other
-- names (STRING, INT, ...) are no editor type of the dialogs, so those stay empty.
INSERT INTO SYS_TABLES (ID, CANBIZSEE, TABLENAME, DESCRIPTION)
SELECT printf('d1c7ab1e-0000-4000-8000-%012d', row_number() OVER (ORDER BY name)), 1, name, name
FROM sqlite_master WHERE type = 'table' AND name LIKE 'BIZ\_%' ESCAPE '\';

INSERT INTO SYS_TBLTYPE (ID, TBLNAME)
SELECT printf('d1c7ba5e-0000-4000-8000-%012d', row_number() OVER (ORDER BY TABLENAME)), TABLENAME FROM SYS_TABLES;

WITH c AS (
    SELECT m.name AS t, p.name AS col, p.cid AS i, p.pk OR p."notnull" AS nn,
           upper(trim(CASE WHEN instr(p.type, '(') > 0 THEN substr(p.type, 1, instr(p.type, '(') - 1) ELSE p.type END)) AS ty,
           CASE WHEN instr(p.type, '(') > 0 THEN trim(substr(p.type, instr(p.type, '(') + 1, length(p.type) - instr(p.type, '(') - 1)) ELSE '' END AS sz
    FROM sqlite_master m JOIN pragma_table_info(m.name) p WHERE m.type = 'table')
INSERT INTO SYS_COLUMNS (ID, COLNAME, TABLENAME, COLTYPE, DESCRIPTION, DISPTYPE, CANBIZEDIT, CANBIZSEE, COLLENGHT, DECIMALLEN, NULLABLE, OPENTYPE)
SELECT printf('d1c7c010-0000-4000-8000-%012d', row_number() OVER (ORDER BY t, i)), col, t, ty, col,
       CASE ty WHEN 'IMAGE' THEN 'PICTURE' WHEN 'VARCHAR' THEN 'GUID' END, 1, 1,
       CASE WHEN ty = 'DECIMAL' THEN substr(sz, 1, instr(sz || ',', ',') - 1) WHEN sz = '' THEN '0' ELSE sz END,
       CASE WHEN ty = 'DECIMAL' AND instr(sz, ',') > 0 THEN trim(substr(sz, instr(sz, ',') + 1)) ELSE '0' END,
       CASE WHEN nn THEN 'NOT NULL' ELSE 'NULL' END, ''
FROM c ORDER BY t, i;

-- 104 工作管理 reads the review, approval and submission flags from a yes/no editor (buttonEditor.Value is Boolean).
UPDATE SYS_COLUMNS SET DISPTYPE = 'BOOL' WHERE TABLENAME = 'BIZ_PRJ_FILES' AND COLNAME IN ('IFASSESSOR', 'IFAPPROVED', 'IFDEPOSIT');

-- v3: the code columns are CODE, as 085 files them: the record dialog (119 FrmInsertOrUpdate) gives the next code of
-- the column's SYS_CODECOL scheme after each 添加 (继续添加) and keeps the code of a record it edits.
UPDATE SYS_COLUMNS SET DISPTYPE = 'CODE'
WHERE EXISTS (SELECT 1 FROM SYS_CODECOL k WHERE k.TABLENAME = SYS_COLUMNS.TABLENAME AND k.COLNAME = SYS_COLUMNS.COLNAME);

-- The captions the screens give the columns: the labels of the editors bound to them (097's unit, project, contract
-- and data dialogs) and 025 工程数据清单's captions of the quantity columns.
UPDATE SYS_COLUMNS SET DESCRIPTION = '单位名称' WHERE TABLENAME = 'BIZ_CDR_ORGINFO' AND COLNAME = 'DEPNAME';
UPDATE SYS_COLUMNS SET DESCRIPTION = '单位资质' WHERE TABLENAME = 'BIZ_CDR_ORGINFO' AND COLNAME = 'DEPZIZHI';
UPDATE SYS_COLUMNS SET DESCRIPTION = '单位简称' WHERE TABLENAME = 'BIZ_CDR_ORGINFO' AND COLNAME = 'EXPLAIN';
UPDATE SYS_COLUMNS SET DESCRIPTION = '所属合同' WHERE TABLENAME = 'BIZ_CDR_PRJDATA' AND COLNAME = 'CTNUM';
UPDATE SYS_COLUMNS SET DESCRIPTION = '创建单位' WHERE TABLENAME = 'BIZ_CDR_PRJDATA' AND COLNAME = 'OFDEP';
UPDATE SYS_COLUMNS SET DESCRIPTION = '所属工程' WHERE TABLENAME = 'BIZ_CDR_PRJDATA' AND COLNAME = 'OFPRJITEM';
UPDATE SYS_COLUMNS SET DESCRIPTION = '工程划分' WHERE TABLENAME = 'BIZ_CDR_PRJDATA' AND COLNAME = 'PRJSORT';
UPDATE SYS_COLUMNS SET DESCRIPTION = '工程名称' WHERE TABLENAME = 'BIZ_CDR_PRJITEM' AND COLNAME = 'PRJNAME';
UPDATE SYS_COLUMNS SET DESCRIPTION = '起讫桩号' WHERE TABLENAME = 'BIZ_CDR_PRJITEM' AND COLNAME = 'ENDNUM';
UPDATE SYS_COLUMNS SET DESCRIPTION = '路线名称' WHERE TABLENAME = 'BIZ_CDR_PRJITEM' AND COLNAME = 'ROADNAME';
UPDATE SYS_COLUMNS SET DESCRIPTION = '总里程(KM)' WHERE TABLENAME = 'BIZ_CDR_PRJITEM' AND COLNAME = 'MILEAGE';
UPDATE SYS_COLUMNS SET DESCRIPTION = '总投资额(万元)' WHERE TABLENAME = 'BIZ_CDR_PRJITEM' AND COLNAME = 'PLANINVEST';
UPDATE SYS_COLUMNS SET DESCRIPTION = '合同段名称' WHERE TABLENAME = 'BIZ_MSP_SUBSCT' AND COLNAME = 'CTCTENGN';
UPDATE SYS_COLUMNS SET DESCRIPTION = '投资额(万元)' WHERE TABLENAME = 'BIZ_MSP_SUBSCT' AND COLNAME = 'CTCTPRICE';
UPDATE SYS_COLUMNS SET DESCRIPTION = '起讫桩号' WHERE TABLENAME = 'BIZ_MSP_SUBSCT' AND COLNAME = 'PEGFROM';
UPDATE SYS_COLUMNS SET DESCRIPTION = '编制总量' WHERE TABLENAME = 'BIZ_PRG_PARTLIST' AND COLNAME = 'STRENGTHNUM';
UPDATE SYS_COLUMNS SET DESCRIPTION = '审核总量' WHERE TABLENAME = 'BIZ_PRG_PARTLIST' AND COLNAME = 'VERIFYNUM';
UPDATE SYS_COLUMNS SET DESCRIPTION = '审批总量' WHERE TABLENAME = 'BIZ_PRG_PARTLIST' AND COLNAME = 'APPROVENUM';
UPDATE SYS_COLUMNS SET DESCRIPTION = '核准总量' WHERE TABLENAME = 'BIZ_PRG_PARTLIST' AND COLNAME = 'SANCTIONNUM';

-- The dictionary classes the screens name (042's 字典 dialog makes a tab of each class row, CODE and PARENTCODE
-- empty): 公路等级, the class 097's 新建工程 lists its road grades from. Written as 030's 添加类别 writes a class.
INSERT INTO SYS_DICTIONARY (ID, CANANYLEVEL, CODE, CODECLASS, DESCRIPTION, LENGTH, PARENTCODE, QUICKINPUT) VALUES ('d1c7d1c0-0000-4000-8000-000000000095', 0, NULL, '00000095', '公路等级', '2', NULL, '');

-- 051's interim certificate (frmTreeCell.InitData) reads the display type of each column its cell view binds as a
-- ColTypesEnum name.
UPDATE SYS_COLUMNS SET DISPTYPE = '文本' WHERE TABLENAME = 'BIZ_MSP_MIDDLEMS' AND COLNAME IN ('LISTTYPE', 'CTCTNUM', 'LISTPRJ', 'UNIT');
UPDATE SYS_COLUMNS SET DISPTYPE = '数字' WHERE TABLENAME = 'BIZ_MSP_MIDDLEMS' AND COLNAME = 'AMOUNT';
UPDATE SYS_COLUMNS SET DISPTYPE = '日期' WHERE TABLENAME = 'BIZ_MSP_MIDDLEMS' AND COLNAME = 'MEASDATE';

-- 104's 文件编制 files a document of the user's own in RELATEFILE: BIGBINARY, the file type FileManage2 saves it as, is 088's file editor.
UPDATE SYS_COLUMNS SET DISPTYPE = 'BIGBINARY' WHERE TABLENAME = 'BIZ_PRJ_FILES' AND COLNAME = 'RELATEFILE';

-- fx: the business tables belong to the seeded category 业务表 (BIZ), as 035 files a table of a category (SYS_TABLES
-- TABLETYPE): the COLUMNS tree (指标类型 → 业务表 → tables → columns) of the card designer (065) and of the formula
-- dialog (012, through ColumnsTree) lists them under it.
UPDATE SYS_TABLES SET TABLETYPE = 'BIZ' WHERE TABLETYPE IS NULL OR TABLETYPE = '';
-- The parameter types a cell method's parameter takes (090's 方法设计器 lists their DESCRIPTION, 012's method dialog
-- filters the column picker by PARATYPE, ALL plus a ColumnTypeCanViewEnum name, and quotes Text and DateTime
-- values by ABSTRACTTYPE); the shipped cell methods are called by their NAME (MTHDNAME, which 012's method dialog
-- writes before the arguments).
INSERT INTO SYS_MTHDPARATYPE (ID, PARATYPE, DESCRIPTION, ABSTRACTTYPE, ISCUSTOMER) VALUES ('f0c1a000-0000-4000-8000-000000000001', 'ALL', '任意值', 'ALLDATATYPE', 0);
INSERT INTO SYS_MTHDPARATYPE (ID, PARATYPE, DESCRIPTION, ABSTRACTTYPE, ISCUSTOMER) VALUES ('f0c1a000-0000-4000-8000-000000000002', 'ALLText', '文本', 'Text', 0);
INSERT INTO SYS_MTHDPARATYPE (ID, PARATYPE, DESCRIPTION, ABSTRACTTYPE, ISCUSTOMER) VALUES ('f0c1a000-0000-4000-8000-000000000003', 'ALLDateTime', '日期', 'DateTime', 0);
UPDATE SYS_CELLMETHOD SET MTHDNAME = NAME WHERE IFNULL(MTHDNAME, '') = '';

-- rf: the safety and quality screens (013 安全会议, 014, 126, 139, 069, 072, 056, 066, 101, 138) file a document of the
-- user's own in their attachment column, which 打开文件 (091 TreeGridMainForm.ShowFile) unwraps as the file editor keeps
-- it: BIGBINARY, as RELATEFILE above.
UPDATE SYS_COLUMNS SET DISPTYPE = 'BIGBINARY' WHERE COLTYPE = 'IMAGE' AND COLNAME IN ('ADDEDFILE', 'ADDDOC', 'QUALITY', 'DISPATCHCONTENT');

-- 依据标准库's documents keep their file in EXPRESSION (the form 清单管理's 依据标准 and 监理规则 read), picked as RELATEFILE's.
UPDATE SYS_COLUMNS SET DISPTYPE = 'BIGBINARY' WHERE TABLENAME = 'BIZ_DOC_CLGTDOC' AND COLNAME = 'EXPRESSION';

-- 061's 公式设置 (FrmExpression): a new pay category row (its grid's 增加) takes the defaults of each column's display type,
-- read as a ColTypesEnum name; the formula grid hides the category and the expression by their captions.
UPDATE SYS_COLUMNS SET DISPTYPE = '文本' WHERE TABLENAME = 'BIZ_OTH_PAYSORT' AND COLNAME = 'SORTNAME';
UPDATE SYS_COLUMNS SET DESCRIPTION = '所属类别' WHERE TABLENAME = 'BIZ_OTH_PAYFORMULA' AND COLNAME = 'PAYTYPE';
UPDATE SYS_COLUMNS SET DESCRIPTION = '表达式' WHERE TABLENAME = 'BIZ_OTH_PAYFORMULA' AND COLNAME = 'FORMULA';
