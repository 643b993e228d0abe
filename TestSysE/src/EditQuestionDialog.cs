/*
 * A dialog for editing one question's statement, four choices and answer in text boxes.
 * SetQuestion stores a clone of the given question and fills the boxes from the original.
 * GetQuestion writes the current box texts into that stored clone and returns it. SetQuestion must
 * therefore be called first. The OK and Cancel buttons set DialogResult, so the dialog closes with
 * that result when shown modally.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace TestSysE
{
	public class EditQuestionDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label StatementLabel;
		private System.Windows.Forms.TextBox StatementEdit;
		private System.Windows.Forms.Label Choice1Label;
		private System.Windows.Forms.TextBox Choice1Edit;
		private System.Windows.Forms.TextBox Choice2Edit;
		private System.Windows.Forms.Label Choice2Label;
		private System.Windows.Forms.TextBox Choice4Edit;
		private System.Windows.Forms.Label Choice4Label;
		private System.Windows.Forms.TextBox Choice3Edit;
		private System.Windows.Forms.Label Choice3Label;
		private System.Windows.Forms.TextBox AnswerEdit;
		private System.Windows.Forms.Label AnswerLabel;
		private System.Windows.Forms.Button OkButton;
		private System.Windows.Forms.Button CancelButton;
		private System.ComponentModel.Container components = null;

		private Question question = null;

		public EditQuestionDialog()
		{
			InitializeComponent();
		}

		private void DisposeComponents()
		{
			if(components != null)
			{
				components.Dispose();
			}
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.StatementLabel = new System.Windows.Forms.Label();
			this.StatementEdit = new System.Windows.Forms.TextBox();
			this.Choice1Label = new System.Windows.Forms.Label();
			this.Choice1Edit = new System.Windows.Forms.TextBox();
			this.Choice2Edit = new System.Windows.Forms.TextBox();
			this.Choice2Label = new System.Windows.Forms.Label();
			this.Choice4Edit = new System.Windows.Forms.TextBox();
			this.Choice4Label = new System.Windows.Forms.Label();
			this.Choice3Edit = new System.Windows.Forms.TextBox();
			this.Choice3Label = new System.Windows.Forms.Label();
			this.AnswerEdit = new System.Windows.Forms.TextBox();
			this.AnswerLabel = new System.Windows.Forms.Label();
			this.OkButton = new System.Windows.Forms.Button();
			this.CancelButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// StatementLabel
			// 
			this.StatementLabel.AutoSize = true;
			this.StatementLabel.Location = new System.Drawing.Point(13, 13);
			this.StatementLabel.Name = "StatementLabel";
			this.StatementLabel.Size = new System.Drawing.Size(56, 12);
			this.StatementLabel.TabIndex = 0;
			this.StatementLabel.Text = "設問文(&S)";
			// 
			// StatementEdit
			// 
			this.StatementEdit.Location = new System.Drawing.Point(75, 10);
			this.StatementEdit.Name = "StatementEdit";
			this.StatementEdit.Size = new System.Drawing.Size(400, 19);
			this.StatementEdit.TabIndex = 1;
			// 
			// Choice1Label
			// 
			this.Choice1Label.AutoSize = true;
			this.Choice1Label.Location = new System.Drawing.Point(12, 38);
			this.Choice1Label.Name = "Choice1Label";
			this.Choice1Label.Size = new System.Drawing.Size(61, 12);
			this.Choice1Label.TabIndex = 2;
			this.Choice1Label.Text = "選択肢1(&1)";
			// 
			// Choice1Edit
			// 
			this.Choice1Edit.Location = new System.Drawing.Point(75, 35);
			this.Choice1Edit.Name = "Choice1Edit";
			this.Choice1Edit.Size = new System.Drawing.Size(100,19);
			this.Choice1Edit.TabIndex = 3;
			// 
			// Choice2Edit
			// 
			this.Choice2Edit.Location = new System.Drawing.Point(244, 35);
			this.Choice2Edit.Name = "Choice2Edit";
			this.Choice2Edit.Size = new System.Drawing.Size(100,19);
			this.Choice2Edit.TabIndex = 5;
			// 
			// Choice2Label
			// 
			this.Choice2Label.AutoSize = true;
			this.Choice2Label.Location = new System.Drawing.Point(181, 38);
			this.Choice2Label.Name = "Choice2Label";
			this.Choice2Label.Size = new System.Drawing.Size(61, 12);
			this.Choice2Label.TabIndex = 4;
			this.Choice2Label.Text = "選択肢2(&2)";
			// 
			// Choice4Edit
			// 
			this.Choice4Edit.Location = new System.Drawing.Point(244, 60);
			this.Choice4Edit.Name = "Choice4Edit";
			this.Choice4Edit.Size = new System.Drawing.Size(100,19);
			this.Choice4Edit.TabIndex = 9;
			// 
			// Choice4Label
			// 
			this.Choice4Label.AutoSize = true;
			this.Choice4Label.Location = new System.Drawing.Point(181, 63);
			this.Choice4Label.Name = "Choice4Label";
			this.Choice4Label.Size = new System.Drawing.Size(61, 12);
			this.Choice4Label.TabIndex = 8;
			this.Choice4Label.Text = "選択肢4(&4)";
			// 
			// Choice3Edit
			// 
			this.Choice3Edit.Location = new System.Drawing.Point(75, 60);
			this.Choice3Edit.Name = "Choice3Edit";
			this.Choice3Edit.Size = new System.Drawing.Size(100,19);
			this.Choice3Edit.TabIndex = 7;
			// 
			// Choice3Label
			// 
			this.Choice3Label.AutoSize = true;
			this.Choice3Label.Location = new System.Drawing.Point(12, 63);
			this.Choice3Label.Name = "Choice3Label";
			this.Choice3Label.Size = new System.Drawing.Size(61, 12);
			this.Choice3Label.TabIndex = 6;
			this.Choice3Label.Text = "選択肢3(&3)";
			// 
			// AnswerEdit
			// 
			this.AnswerEdit.Location = new System.Drawing.Point(75, 85);
			this.AnswerEdit.Name = "AnswerEdit";
			this.AnswerEdit.Size = new System.Drawing.Size(400, 19);
			this.AnswerEdit.TabIndex = 11;
			// 
			// AnswerLabel
			// 
			this.AnswerLabel.AutoSize = true;
			this.AnswerLabel.Location = new System.Drawing.Point(13, 88);
			this.AnswerLabel.Name = "AnswerLabel";
			this.AnswerLabel.Size = new System.Drawing.Size(45, 12);
			this.AnswerLabel.TabIndex = 10;
			this.AnswerLabel.Text = "解答(&A)";
			// 
			// OkButton
			// 
			this.OkButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OkButton.Location = new System.Drawing.Point(319, 110);
			this.OkButton.Name = "OkButton";
			this.OkButton.Size = new System.Drawing.Size(75, 23);
			this.OkButton.TabIndex = 12;
			this.OkButton.Text = "OK";
			this.OkButton.UseVisualStyleBackColor = true;
			// 
			// CancelButton
			// 
			this.CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CancelButton.Location = new System.Drawing.Point(400, 110);
			this.CancelButton.Name = "CancelButton";
			this.CancelButton.Size = new System.Drawing.Size(75, 23);
			this.CancelButton.TabIndex = 13;
			this.CancelButton.Text = "キャンセル";
			this.CancelButton.UseVisualStyleBackColor = true;
			// 
			// EditQuestionDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(487, 139);
			this.Controls.Add(this.CancelButton);
			this.Controls.Add(this.OkButton);
			this.Controls.Add(this.AnswerEdit);
			this.Controls.Add(this.AnswerLabel);
			this.Controls.Add(this.Choice4Edit);
			this.Controls.Add(this.Choice4Label);
			this.Controls.Add(this.Choice3Edit);
			this.Controls.Add(this.Choice3Label);
			this.Controls.Add(this.Choice2Edit);
			this.Controls.Add(this.Choice2Label);
			this.Controls.Add(this.Choice1Edit);
			this.Controls.Add(this.Choice1Label);
			this.Controls.Add(this.StatementEdit);
			this.Controls.Add(this.StatementLabel);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "EditQuestionDialog";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Text = "問題の編集";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		public void SetQuestion(Question q)
		{
			// GetQuestion writes into this copy rather than into q.
			question = (Question)q.Clone();
			StatementEdit.Text = q.QuestionStatement;
			// Choices must have at least four entries, or these lookups throw.
			Choice1Edit.Text = q.Choices[0];
			Choice2Edit.Text = q.Choices[1];
			Choice3Edit.Text = q.Choices[2];
			Choice4Edit.Text = q.Choices[3];
			AnswerEdit.Text = q.Answer;
		}

		/// <summary>
		/// Throws NullReferenceException if SetQuestion was never called. Each call overwrites and
		/// returns the same stored object.
		/// </summary>
		public Question GetQuestion()
		{
			question.QuestionStatement = StatementEdit.Text;
			question.Choices[0] = Choice1Edit.Text;
			question.Choices[1] = Choice2Edit.Text;
			question.Choices[2] = Choice3Edit.Text;
			question.Choices[3] = Choice4Edit.Text;
			question.Answer = AnswerEdit.Text;

			return question;
		}

        protected override void Dispose(bool disposing) {
            if (disposing) {
                try {
                    DisposeComponents();
                } finally {
                    // The finally block makes the form's own disposal run even if disposing
                    // components throws.
                    base.Dispose(disposing);
                }
            } else {
                base.Dispose(disposing);
            }
        }
    }
}
