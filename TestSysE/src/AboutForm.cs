/*
 * Builds a fixed-size, centred dialog with no control box, so the OK button, which returns
 * DialogResult.OK, is the only on-screen way to close it. InitializeComponent fills in placeholder
 * texts, and the three setters overwrite them after construction.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TestSysE
{
	/// <summary>
	/// バージョン情報
	/// </summary>
	/// <remarks>
	/// バージョン情報
	/// 書籍タイトル、テスト作成システムバージョン、お知らせ(メンテナンス時間)を表示
	/// ＯＫボタン
	/// </remarks>	
	public class AboutForm : Form
    {
		private Label TitleLabel;
		private Label VersionLabel;
		private Label label1;
		private TextBox NoticeMemo;
		private Button OkButton;
		/// <summary>
		/// This field is never assigned in this class, so it stays null unless other code sets it.
		/// </summary>
		private System.ComponentModel.Container components;

		/// <summary>
		/// コンストラクタ
		/// </summary>
        public AboutForm()
        {
			//InitializeComponent
            InitializeComponent();
        }

		/// <summary>
		/// 使用中のリソースを解放する
		/// </summary>
		/// <param name="disposing">マネージリソースを解放する場合はtrue</param>
		protected override void Dispose(bool disposing)
		{
			// The null check keeps disposal from failing while components is unassigned.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.TitleLabel = new Label();
			this.VersionLabel = new Label();
			this.label1 = new Label();
			this.NoticeMemo = new TextBox();
			this.OkButton = new Button();
			this.SuspendLayout();
			// 
			// TitleLabel
			// 
			this.TitleLabel.Font = new Font("ＭＳ Ｐゴシック", 14.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(128)));
			this.TitleLabel.Location = new Point(12, 9);
			this.TitleLabel.Name = "TitleLabel";
			this.TitleLabel.Size = new Size(420, 23);
			this.TitleLabel.TabIndex = 0;
			this.TitleLabel.Text = "○○テスト作成システム";
			// 
			// VersionLabel
			// 
			this.VersionLabel.AutoSize = true;
			this.VersionLabel.Font = new Font("Arial", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.VersionLabel.Location = new Point(50, 41);
			this.VersionLabel.Name = "VersionLabel";
			this.VersionLabel.Size = new Size(88, 17);
			this.VersionLabel.TabIndex = 1;
			this.VersionLabel.Text = "Version 1.00";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new Point(51, 68);
			this.label1.Name = "label1";
			this.label1.Size = new Size(282, 12);
			this.label1.TabIndex = 2;
			this.label1.Text = "Copyright (c) Melridor Shoten, Publishers 2007-2014";
			// 
			// NoticeMemo
			// 
			this.NoticeMemo.Location = new Point(16, 94);
			this.NoticeMemo.Multiline = true;
			this.NoticeMemo.Name = "NoticeMemo";
			this.NoticeMemo.ReadOnly = true;
			this.NoticeMemo.ScrollBars = ScrollBars.Vertical;
			this.NoticeMemo.Size = new Size(416, 112);
			this.NoticeMemo.TabIndex = 3;
			// 
			// OkButton
			// 
			this.OkButton.DialogResult = DialogResult.OK;
			this.OkButton.Location = new Point(185, 212);
			this.OkButton.Name = "OkButton";
			this.OkButton.Size = new Size(75, 23);
			this.OkButton.TabIndex = 0;
			this.OkButton.Text = "OK";
			this.OkButton.UseVisualStyleBackColor = true;
			// 
			// AboutForm
			// 
			this.AutoScaleDimensions = new SizeF(6F, 12F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(444, 241);
			this.ControlBox = false;
			this.Controls.Add(this.OkButton);
			this.Controls.Add(this.NoticeMemo);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.VersionLabel);
			this.Controls.Add(this.TitleLabel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AboutForm";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "バージョン情報";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// 「書籍名　テスト作成システム」を設定
		/// </summary>
		/// <param name="title">書籍名</param>
		public void SetBookTitle(string title)
        {
            // For example, a title of "X" shows as "X テスト作成システム".
            this.TitleLabel.Text = string.Format("{0} テスト作成システム", title);
        }

		/// <summary>
		/// 表示バージョンを入力する
		/// </summary>
		/// <param name="version">バージョン</param>
		public void SetVersion(string version)
		{
			// For example, "1.05" shows as "Version 1.05".
			this.VersionLabel.Text = string.Format("Version {0}", version);
        }

		/// <summary>
		/// 表示テキストを入力する
		/// </summary>
		/// <param name="notice">お知らせ</param>
		public void SetNotice(string notice)
        {
            // The box is read-only to the user but can still be set from code.
            this.NoticeMemo.Text = notice;
        }
    }
}
