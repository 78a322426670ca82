namespace DataManager
{
    partial class SearchForm
    {
        private System.Windows.Forms.Label labelDataName;
        private System.Windows.Forms.Label labelPrjSort;
        private System.Windows.Forms.Label labelPrjNum;
        private System.Windows.Forms.Label labelOfDep;
        private System.Windows.Forms.Label labelSCUS;
        private System.Windows.Forms.Label labelUseClass;
        private System.Windows.Forms.Label labelOfPrjItem;
        private System.Windows.Forms.Label labelNewDate;
        private Cyroto.Client.BizUI.TreeListEdit.BizCommonButtonEditor editorDataName;
        private Cyroto.Client.BizUI.TreeListEdit.BizCommonButtonEditor editorPrjSort;
        private Cyroto.Client.BizUI.TreeListEdit.BizCommonButtonEditor editorPrjNum;
        private Cyroto.Client.BizUI.TreeListEdit.BizCommonButtonEditor editorSCUS;
        private Cyroto.Client.BizUI.TreeListEdit.BizCommonButtonEditor editorOfDep;
        private Cyroto.Client.BizUI.TreeListEdit.BizCommonButtonEditor editorUseClass;
        private Cyroto.Client.BizUI.TreeListEdit.BizCommonButtonEditor editorOfPrjItem;
        private Cyroto.Client.BizUI.TreeListEdit.BizCommonButtonEditor editorNewDateStart;
        private Cyroto.Client.BizUI.TreeListEdit.BizCommonButtonEditor editorNewStateEnd;
        private System.Windows.Forms.Button btnSearch;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.GroupBox groupBox1;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit.ValueObject valueObject9 = new IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit.ValueObject();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SearchForm));
            IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit.ValueObject valueObject10 = new IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit.ValueObject();
            IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit.ValueObject valueObject1 = new IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit.ValueObject();
            IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit.ValueObject valueObject2 = new IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit.ValueObject();
            IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit.ValueObject valueObject3 = new IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit.ValueObject();
            IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit.ValueObject valueObject4 = new IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit.ValueObject();
            IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit.ValueObject valueObject5 = new IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit.ValueObject();
            IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit.ValueObject valueObject6 = new IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit.ValueObject();
            IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit.ValueObject valueObject7 = new IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit.ValueObject();
            this.labelDataName = new System.Windows.Forms.Label();
            this.labelPrjSort = new System.Windows.Forms.Label();
            this.labelPrjNum = new System.Windows.Forms.Label();
            this.labelOfDep = new System.Windows.Forms.Label();
            this.labelSCUS = new System.Windows.Forms.Label();
            this.labelUseClass = new System.Windows.Forms.Label();
            this.labelOfPrjItem = new System.Windows.Forms.Label();
            this.labelNewDate = new System.Windows.Forms.Label();
            this.editorDataName = new Cyroto.Client.BizUI.TreeListEdit.BizCommonButtonEditor(this.components);
            this.editorPrjSort = new Cyroto.Client.BizUI.TreeListEdit.BizCommonButtonEditor(this.components);
            this.editorPrjNum = new Cyroto.Client.BizUI.TreeListEdit.BizCommonButtonEditor(this.components);
            this.editorSCUS = new Cyroto.Client.BizUI.TreeListEdit.BizCommonButtonEditor(this.components);
            this.editorOfDep = new Cyroto.Client.BizUI.TreeListEdit.BizCommonButtonEditor(this.components);
            this.editorUseClass = new Cyroto.Client.BizUI.TreeListEdit.BizCommonButtonEditor(this.components);
            this.editorOfPrjItem = new Cyroto.Client.BizUI.TreeListEdit.BizCommonButtonEditor(this.components);
            this.editorNewDateStart = new Cyroto.Client.BizUI.TreeListEdit.BizCommonButtonEditor(this.components);
            this.editorNewStateEnd = new Cyroto.Client.BizUI.TreeListEdit.BizCommonButtonEditor(this.components);
            this.btnSearch = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.label10 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.SuspendLayout();
            // 
            // labelDataName
            // 
            this.labelDataName.AutoSize = true;
            this.labelDataName.Location = new System.Drawing.Point(17, 21);
            this.labelDataName.Name = "labelDataName";
            this.labelDataName.Size = new System.Drawing.Size(65, 12);
            this.labelDataName.TabIndex = 0;
            this.labelDataName.Text = "资料名称：";
            // 
            // labelPrjSort
            // 
            this.labelPrjSort.AutoSize = true;
            this.labelPrjSort.Location = new System.Drawing.Point(17, 66);
            this.labelPrjSort.Name = "labelPrjSort";
            this.labelPrjSort.Size = new System.Drawing.Size(65, 12);
            this.labelPrjSort.TabIndex = 1;
            this.labelPrjSort.Text = "工程类别：";
            // 
            // labelPrjNum
            // 
            this.labelPrjNum.AutoSize = true;
            this.labelPrjNum.Location = new System.Drawing.Point(284, 23);
            this.labelPrjNum.Name = "labelPrjNum";
            this.labelPrjNum.Size = new System.Drawing.Size(53, 12);
            this.labelPrjNum.TabIndex = 1;
            this.labelPrjNum.Text = "桩  号：";
            // 
            // labelOfDep
            // 
            this.labelOfDep.AutoSize = true;
            this.labelOfDep.Location = new System.Drawing.Point(284, 69);
            this.labelOfDep.Name = "labelOfDep";
            this.labelOfDep.Size = new System.Drawing.Size(65, 12);
            this.labelOfDep.TabIndex = 1;
            this.labelOfDep.Text = "创建单位：";
            // 
            // labelSCUS
            // 
            this.labelSCUS.AutoSize = true;
            this.labelSCUS.Location = new System.Drawing.Point(17, 111);
            this.labelSCUS.Name = "labelSCUS";
            this.labelSCUS.Size = new System.Drawing.Size(65, 12);
            this.labelSCUS.TabIndex = 0;
            this.labelSCUS.Text = "操作用户：";
            // 
            // labelUseClass
            // 
            this.labelUseClass.AutoSize = true;
            this.labelUseClass.Location = new System.Drawing.Point(284, 111);
            this.labelUseClass.Name = "labelUseClass";
            this.labelUseClass.Size = new System.Drawing.Size(65, 12);
            this.labelUseClass.TabIndex = 1;
            this.labelUseClass.Text = "应用级别：";
            // 
            // labelOfPrjItem
            // 
            this.labelOfPrjItem.AutoSize = true;
            this.labelOfPrjItem.Location = new System.Drawing.Point(17, 156);
            this.labelOfPrjItem.Name = "labelOfPrjItem";
            this.labelOfPrjItem.Size = new System.Drawing.Size(89, 12);
            this.labelOfPrjItem.TabIndex = 1;
            this.labelOfPrjItem.Text = "所属工程项目：";
            // 
            // labelNewDate
            // 
            this.labelNewDate.AutoSize = true;
            this.labelNewDate.Location = new System.Drawing.Point(17, 201);
            this.labelNewDate.Name = "labelNewDate";
            this.labelNewDate.Size = new System.Drawing.Size(65, 12);
            this.labelNewDate.TabIndex = 1;
            this.labelNewDate.Text = "创建日期：";
            // 
            // editorDataName
            // 
            this.editorDataName.AutoREF = false;
            this.editorDataName.ColRefExpression = null;
            this.editorDataName.DisplayText = "";
            valueObject9.DisplayText = "";
            valueObject9.EditValue = resources.GetObject("valueObject9.EditValue");
            this.editorDataName.EditValue = valueObject9;
            this.editorDataName.InitGuid = true;
            this.editorDataName.Location = new System.Drawing.Point(105, 18);
            this.editorDataName.Name = "editorDataName";
            this.editorDataName.NotInitButtons = false;
            this.editorDataName.RowID = null;
            this.editorDataName.Size = new System.Drawing.Size(147, 19);
            this.editorDataName.SourceView = null;
            this.editorDataName.TabIndex = 2;
            this.editorDataName.TableNameAndColName = "";
            this.editorDataName.UpLevelCode = "";
            this.editorDataName.ValidateType = default(Cyroto.Client.BizUI.TreeListEdit.ValidateTypeEnum);
            this.editorDataName.Value = resources.GetObject("editorDataName.Value");
            // 
            // editorPrjSort
            // 
            this.editorPrjSort.AutoREF = false;
            this.editorPrjSort.ColRefExpression = null;
            this.editorPrjSort.DisplayText = "";
            valueObject10.DisplayText = "";
            valueObject10.EditValue = resources.GetObject("valueObject10.EditValue");
            this.editorPrjSort.EditValue = valueObject10;
            this.editorPrjSort.InitGuid = true;
            this.editorPrjSort.Location = new System.Drawing.Point(105, 62);
            this.editorPrjSort.Name = "editorPrjSort";
            this.editorPrjSort.NotInitButtons = false;
            this.editorPrjSort.RowID = null;
            this.editorPrjSort.Size = new System.Drawing.Size(147, 19);
            this.editorPrjSort.SourceView = null;
            this.editorPrjSort.TabIndex = 2;
            this.editorPrjSort.TableNameAndColName = "";
            this.editorPrjSort.UpLevelCode = "";
            this.editorPrjSort.ValidateType = default(Cyroto.Client.BizUI.TreeListEdit.ValidateTypeEnum);
            this.editorPrjSort.Value = resources.GetObject("editorPrjSort.Value");
            // 
            // editorPrjNum
            // 
            this.editorPrjNum.AutoREF = false;
            this.editorPrjNum.ColRefExpression = null;
            this.editorPrjNum.DisplayText = "";
            valueObject1.DisplayText = "";
            valueObject1.EditValue = resources.GetObject("valueObject1.EditValue");
            this.editorPrjNum.EditValue = valueObject1;
            this.editorPrjNum.InitGuid = true;
            this.editorPrjNum.Location = new System.Drawing.Point(353, 19);
            this.editorPrjNum.Name = "editorPrjNum";
            this.editorPrjNum.NotInitButtons = false;
            this.editorPrjNum.RowID = null;
            this.editorPrjNum.Size = new System.Drawing.Size(147, 19);
            this.editorPrjNum.SourceView = null;
            this.editorPrjNum.TabIndex = 2;
            this.editorPrjNum.TableNameAndColName = "";
            this.editorPrjNum.UpLevelCode = "";
            this.editorPrjNum.ValidateType = default(Cyroto.Client.BizUI.TreeListEdit.ValidateTypeEnum);
            this.editorPrjNum.Value = resources.GetObject("editorPrjNum.Value");
            // 
            // editorSCUS
            // 
            this.editorSCUS.AutoREF = false;
            this.editorSCUS.ColRefExpression = null;
            this.editorSCUS.DisplayText = "";
            valueObject2.DisplayText = "";
            valueObject2.EditValue = resources.GetObject("valueObject2.EditValue");
            this.editorSCUS.EditValue = valueObject2;
            this.editorSCUS.InitGuid = true;
            this.editorSCUS.Location = new System.Drawing.Point(105, 106);
            this.editorSCUS.Name = "editorSCUS";
            this.editorSCUS.NotInitButtons = false;
            this.editorSCUS.RowID = null;
            this.editorSCUS.Size = new System.Drawing.Size(147, 19);
            this.editorSCUS.SourceView = null;
            this.editorSCUS.TabIndex = 2;
            this.editorSCUS.TableNameAndColName = "";
            this.editorSCUS.UpLevelCode = "";
            this.editorSCUS.ValidateType = default(Cyroto.Client.BizUI.TreeListEdit.ValidateTypeEnum);
            this.editorSCUS.Value = resources.GetObject("editorSCUS.Value");
            // 
            // editorOfDep
            // 
            this.editorOfDep.AutoREF = false;
            this.editorOfDep.ColRefExpression = null;
            this.editorOfDep.DisplayText = "";
            valueObject3.DisplayText = "";
            valueObject3.EditValue = resources.GetObject("valueObject3.EditValue");
            this.editorOfDep.EditValue = valueObject3;
            this.editorOfDep.InitGuid = true;
            this.editorOfDep.Location = new System.Drawing.Point(353, 63);
            this.editorOfDep.Name = "editorOfDep";
            this.editorOfDep.NotInitButtons = false;
            this.editorOfDep.RowID = null;
            this.editorOfDep.Size = new System.Drawing.Size(147, 19);
            this.editorOfDep.SourceView = null;
            this.editorOfDep.TabIndex = 2;
            this.editorOfDep.TableNameAndColName = "";
            this.editorOfDep.UpLevelCode = "";
            this.editorOfDep.ValidateType = default(Cyroto.Client.BizUI.TreeListEdit.ValidateTypeEnum);
            this.editorOfDep.Value = resources.GetObject("editorOfDep.Value");
            // 
            // editorUseClass
            // 
            this.editorUseClass.AutoREF = false;
            this.editorUseClass.ColRefExpression = null;
            this.editorUseClass.DisplayText = "";
            valueObject4.DisplayText = "";
            valueObject4.EditValue = resources.GetObject("valueObject4.EditValue");
            this.editorUseClass.EditValue = valueObject4;
            this.editorUseClass.InitGuid = true;
            this.editorUseClass.Location = new System.Drawing.Point(354, 106);
            this.editorUseClass.Name = "editorUseClass";
            this.editorUseClass.NotInitButtons = false;
            this.editorUseClass.RowID = null;
            this.editorUseClass.Size = new System.Drawing.Size(147, 19);
            this.editorUseClass.SourceView = null;
            this.editorUseClass.TabIndex = 2;
            this.editorUseClass.TableNameAndColName = "";
            this.editorUseClass.UpLevelCode = "";
            this.editorUseClass.ValidateType = default(Cyroto.Client.BizUI.TreeListEdit.ValidateTypeEnum);
            this.editorUseClass.Value = resources.GetObject("editorUseClass.Value");
            // 
            // editorOfPrjItem
            // 
            this.editorOfPrjItem.AutoREF = false;
            this.editorOfPrjItem.ColRefExpression = null;
            this.editorOfPrjItem.DisplayText = "";
            valueObject5.DisplayText = "";
            valueObject5.EditValue = resources.GetObject("valueObject5.EditValue");
            this.editorOfPrjItem.EditValue = valueObject5;
            this.editorOfPrjItem.InitGuid = true;
            this.editorOfPrjItem.Location = new System.Drawing.Point(105, 153);
            this.editorOfPrjItem.Name = "editorOfPrjItem";
            this.editorOfPrjItem.NotInitButtons = false;
            this.editorOfPrjItem.RowID = null;
            this.editorOfPrjItem.Size = new System.Drawing.Size(147, 19);
            this.editorOfPrjItem.SourceView = null;
            this.editorOfPrjItem.TabIndex = 2;
            this.editorOfPrjItem.TableNameAndColName = "";
            this.editorOfPrjItem.UpLevelCode = "";
            this.editorOfPrjItem.ValidateType = default(Cyroto.Client.BizUI.TreeListEdit.ValidateTypeEnum);
            this.editorOfPrjItem.Value = resources.GetObject("editorOfPrjItem.Value");
            // 
            // editorNewDateStart
            // 
            this.editorNewDateStart.AutoREF = false;
            this.editorNewDateStart.ColRefExpression = null;
            this.editorNewDateStart.DisplayText = "";
            valueObject6.DisplayText = "";
            valueObject6.EditValue = resources.GetObject("valueObject6.EditValue");
            this.editorNewDateStart.EditValue = valueObject6;
            this.editorNewDateStart.InitGuid = true;
            this.editorNewDateStart.Location = new System.Drawing.Point(105, 194);
            this.editorNewDateStart.Name = "editorNewDateStart";
            this.editorNewDateStart.NotInitButtons = false;
            this.editorNewDateStart.RowID = null;
            this.editorNewDateStart.Size = new System.Drawing.Size(147, 19);
            this.editorNewDateStart.SourceView = null;
            this.editorNewDateStart.TabIndex = 2;
            this.editorNewDateStart.TableNameAndColName = "";
            this.editorNewDateStart.UpLevelCode = "";
            this.editorNewDateStart.ValidateType = default(Cyroto.Client.BizUI.TreeListEdit.ValidateTypeEnum);
            this.editorNewDateStart.Value = resources.GetObject("editorNewDateStart.Value");
            // 
            // editorNewStateEnd
            // 
            this.editorNewStateEnd.AutoREF = false;
            this.editorNewStateEnd.ColRefExpression = null;
            this.editorNewStateEnd.DisplayText = "";
            valueObject7.DisplayText = "";
            valueObject7.EditValue = resources.GetObject("valueObject7.EditValue");
            this.editorNewStateEnd.EditValue = valueObject7;
            this.editorNewStateEnd.InitGuid = true;
            this.editorNewStateEnd.Location = new System.Drawing.Point(290, 194);
            this.editorNewStateEnd.Name = "editorNewStateEnd";
            this.editorNewStateEnd.NotInitButtons = false;
            this.editorNewStateEnd.RowID = null;
            this.editorNewStateEnd.Size = new System.Drawing.Size(147, 19);
            this.editorNewStateEnd.SourceView = null;
            this.editorNewStateEnd.TabIndex = 2;
            this.editorNewStateEnd.TableNameAndColName = "";
            this.editorNewStateEnd.UpLevelCode = "";
            this.editorNewStateEnd.ValidateType = default(Cyroto.Client.BizUI.TreeListEdit.ValidateTypeEnum);
            this.editorNewStateEnd.Value = resources.GetObject("editorNewStateEnd.Value");
            // 
            // btnSearch
            // 
            this.btnSearch.Location = new System.Drawing.Point(288, 237);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(75, 25);
            this.btnSearch.TabIndex = 3;
            this.btnSearch.Text = "查询(&S)";
            this.btnSearch.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(389, 237);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "取消(&C)";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(255, 197);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(29, 12);
            this.label10.TabIndex = 5;
            this.label10.Text = "——";
            // 
            // groupBox1
            // 
            this.groupBox1.Location = new System.Drawing.Point(3, -1);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(518, 235);
            this.groupBox1.TabIndex = 6;
            this.groupBox1.TabStop = false;
            // 
            // SearchForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(524, 272);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSearch);
            this.Controls.Add(this.editorPrjNum);
            this.Controls.Add(this.editorOfDep);
            this.Controls.Add(this.editorOfPrjItem);
            this.Controls.Add(this.editorNewStateEnd);
            this.Controls.Add(this.editorNewDateStart);
            this.Controls.Add(this.editorUseClass);
            this.Controls.Add(this.editorSCUS);
            this.Controls.Add(this.editorPrjSort);
            this.Controls.Add(this.editorDataName);
            this.Controls.Add(this.labelNewDate);
            this.Controls.Add(this.labelOfPrjItem);
            this.Controls.Add(this.labelOfDep);
            this.Controls.Add(this.labelPrjNum);
            this.Controls.Add(this.labelPrjSort);
            this.Controls.Add(this.labelUseClass);
            this.Controls.Add(this.labelSCUS);
            this.Controls.Add(this.labelDataName);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SearchForm";
            this.Text = "查询";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
