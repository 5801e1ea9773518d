/*
 * A modal message box built from Windows Forms controls that, given a positive timeout, closes
 * itself and returns its default button's result. Show builds, runs and disposes it, while the
 * constructor lays out icon, text and buttons and arms a timer that starts only once the box is
 * shown.
 */
using System.Drawing;
using System.Windows.Forms;

namespace prirenix.Common.Controls
{
    /// <summary>
    /// A modal message box that closes itself after a timeout and then returns its default button's result.
    /// </summary>
    public class MessageBoxEx : Form
    {
        private MessageBoxEx(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon,
            MessageBoxDefaultButton defaultButton, int timeoutMs)
        {
            Text = caption;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;

            // Two columns: the icon, if any, at column 0 of row 0, the text at column 1, and the
            // buttons under the text in row 1.
            var layout = new TableLayoutPanel { AutoSize = true, ColumnCount = 2, Padding = new Padding(10) };
            var image = IconImage(icon);
            if (image != null)
            {
                layout.Controls.Add(new PictureBox { Image = image, SizeMode = PictureBoxSizeMode.AutoSize }, 0, 0);
            }
            // A MaximumSize of 600 by 0 wraps the text at 600 pixels wide with no height limit.
            layout.Controls.Add(new Label { Text = text, AutoSize = true, MaximumSize = new Size(600, 0), Margin = new Padding(10) }, 1, 0);

            var buttonPanel = new FlowLayoutPanel { AutoSize = true, Anchor = AnchorStyles.Right };
            var results = Results(buttons);
            // MessageBoxDefaultButton steps by 0x100, so shifting right by 8 turns Button1 (0)
            // into 0 and Button2 (0x100) into 1, the index into both the buttons and results.
            var defaultIndex = (int)defaultButton >> 8;
            foreach (var result in results)
            {
                // Buttons follow the order of results, so one index finds a button and its result;
                // the text is the result's name, such as OK or Yes.
                var button = new Button { Text = result.ToString(), DialogResult = result };
                buttonPanel.Controls.Add(button);
            }
            layout.Controls.Add(buttonPanel, 1, 1);
            Controls.Add(layout);

            AcceptButton = (Button)buttonPanel.Controls[defaultIndex];
            ActiveControl = buttonPanel.Controls[defaultIndex];
            // A timeout of 0 or less adds no timer, so the box waits for the user.
            if (timeoutMs > 0)
            {
                var timer = new Timer { Interval = timeoutMs };
                // Stopping first makes the tick fire once; setting DialogResult closes the modal
                // form and ShowDialog returns that result.
                timer.Tick += (sender, e) =>
                {
                    timer.Stop();
                    DialogResult = results[defaultIndex];
                };
                Shown += (sender, e) => timer.Start();
                FormClosed += (sender, e) => timer.Dispose();
            }
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, int timeoutMs)
        {
            return Show(text, caption, buttons, icon, MessageBoxDefaultButton.Button1, timeoutMs);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon,
            MessageBoxDefaultButton defaultButton, int timeoutMs)
        {
            using (var box = new MessageBoxEx(text, caption, buttons, icon, defaultButton, timeoutMs))
            {
                return box.ShowDialog();
            }
        }

        /// <summary>
        /// Only OKCancel and YesNo get two buttons; any other set, such as YesNoCancel, shows OK
        /// alone.
        /// </summary>
        private static DialogResult[] Results(MessageBoxButtons buttons)
        {
            switch (buttons)
            {
                case MessageBoxButtons.OKCancel:
                    return new[] { DialogResult.OK, DialogResult.Cancel };
                case MessageBoxButtons.YesNo:
                    return new[] { DialogResult.Yes, DialogResult.No };
                default:
                    return new[] { DialogResult.OK };
            }
        }

        /// <summary>
        /// Error and Warning get a system icon; others return null and no picture is shown.
        /// </summary>
        private static Image IconImage(MessageBoxIcon icon)
        {
            switch (icon)
            {
                case MessageBoxIcon.Error:
                    return SystemIcons.Error.ToBitmap();
                case MessageBoxIcon.Warning:
                    return SystemIcons.Warning.ToBitmap();
                default:
                    return null;
            }
        }
    }
}
