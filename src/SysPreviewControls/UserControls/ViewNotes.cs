/*
 * Shows one note either as rich text or as HTML, choosing the view by which body fields the note
 * carries. AssignValues and ClearValues each re-invoke themselves on the control's thread when
 * called from another thread, so callers on any thread can use them. AssignValues always clears
 * first, then shows either the read-only rich text box or the docked browser and hides the other.
 * Errors are logged, not thrown, through a static logger that each new instance replaces.
 */
namespace SysPreviewControls.UserControls
{
    using GalneVan.Tools.SysMVPCommon;
    using SysPreviewControls.Classes;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class DetailNoteView : MVPUserControlView
    {
        private GalneVan.Tools.SysRichTextBox.SysRichTextBox sysrichTextBox_Note;
        private WebBrowser webBrowser;
        private IContainer components;
        private static Logger.ExceptionLogger m_LogObj;

        public DetailNoteView() : base()
        {
            this.InitializeComponent();
            // Every constructed view overwrites the shared static logger, so all instances log
            // through the most recently created one.
            m_LogObj = new Logger.ExceptionLogger("DetailNoteView");
        }

        public void AssignValues(object p_NoteItemObj)
        {
            try
            {
                TORTEZA.SysMessagingItems.NoteItem note;
                if (base.InvokeRequired)
                {
                    base.Invoke(new f_AssignValues(this.AssignValues), new object[] { p_NoteItemObj });
                    return;
                }
                // Clearing first means a null or unrecognised note leaves both views empty instead
                // of still showing the previous note.
                this.ClearValues();
                if (p_NoteItemObj == null)
                {
                    m_LogObj.LogError("DetailNoteView", "AssignValues", "Note object is null");
                }
                else if (Convert.ToString(p_NoteItemObj.GetType()).ToLower() == MessageClass.NoteItemNameSpace.ToLower())
                {
                    // Reached only when the object's type name matches
                    // MessageClass.NoteItemNameSpace ignoring case; any other type is skipped
                    // without logging.
                    note = (TORTEZA.SysMessagingItems.NoteItem)p_NoteItemObj;
                    // An empty HTML body selects the rich text box, where RTF takes precedence
                    // over plain Body; if both are empty the box stays cleared.
                    if (string.IsNullOrEmpty(note.HTMLBody))
                    {
                        this.sysrichTextBox_Note.Visible = true;
                        this.webBrowser.Visible = false;
                        if (!string.IsNullOrEmpty(note.RTFBody))
                        {
                            this.sysrichTextBox_Note.Rtf = note.RTFBody;
                        }
                        else if (!string.IsNullOrEmpty(note.Body))
                        {
                            this.sysrichTextBox_Note.Text = note.Body;
                        }
                    }
                    else
                    {
                        this.webBrowser.Dock = DockStyle.Fill;
                        this.sysrichTextBox_Note.Visible = false;
                        this.webBrowser.Visible = true;
                        if (!string.IsNullOrEmpty(note.HTMLBody))
                        {
                            // The browser is sent to a blank page and its document emptied before
                            // the HTML is assigned through DocumentText.
                            this.webBrowser.Navigate("about:blank");
                            if (this.webBrowser.Document != null)
                            {
                                this.webBrowser.Document.Write(string.Empty);
                            }
                            this.webBrowser.DocumentText = note.HTMLBody;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                m_LogObj.LogError("DetailNoteView", "AssignValues", e);
            }
        }

        public void ClearValues()
        {
            try
            {
                if (!base.InvokeRequired)
                {
                    // Rtf, Text and the browser's DocumentText are all reset regardless of which
                    // view is currently visible.
                    this.sysrichTextBox_Note.Rtf = string.Empty;
                    this.sysrichTextBox_Note.Text = string.Empty;
                    this.webBrowser.DocumentText = string.Empty;
                }
                else
                {
                    base.Invoke(new ClearValuesDel(this.ClearValues));
                }
            }
            catch (Exception e)
            {
                m_LogObj.LogError("DetailNoteView", "ClearValues", e);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The container is disposed only on an explicit dispose, while the base call runs in
            // both cases.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.webBrowser = new WebBrowser();
            this.sysrichTextBox_Note = new GalneVan.Tools.SysRichTextBox.SysRichTextBox();
            base.SuspendLayout();
            this.webBrowser.Dock = DockStyle.Fill;
            this.webBrowser.Location = new Point(0, 0);
            this.webBrowser.Margin = new Padding(0);
            this.webBrowser.MinimumSize = new Size(20, 20);
            this.webBrowser.Name = "webBrowser";
            this.webBrowser.Size = new Size(0x1ee, 0x1d1);
            this.webBrowser.TabIndex = 1;
            this.webBrowser.Visible = false;
            this.sysrichTextBox_Note.BackColor = Color.White;
            this.sysrichTextBox_Note.Dock = DockStyle.Fill;
            this.sysrichTextBox_Note.Location = new Point(0, 0);
            this.sysrichTextBox_Note.Margin = new Padding(0);
            this.sysrichTextBox_Note.Name = "sysrichTextBox_Note";
            this.sysrichTextBox_Note.ReadOnly = true;
            this.sysrichTextBox_Note.Size = new Size(0x1ee, 0x1d1);
            this.sysrichTextBox_Note.TabIndex = 0;
            this.sysrichTextBox_Note.Text = "";
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.webBrowser);
            base.Controls.Add(this.sysrichTextBox_Note);
            base.Name = "DetailNoteView";
            base.Size = new Size(0x1ee, 0x1d1);
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Delegate types used to re-invoke ClearValues and AssignValues on the control's thread.
        /// </summary>
        internal delegate void ClearValuesDel();

        internal delegate void f_AssignValues(object f_obj);
    }
}
