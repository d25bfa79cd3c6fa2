/*
 * On load, reads display settings from the common client, deserializes them, and applies either
 * the shared or the admin-specific title and logo to the form; disposal releases designer
 * components before the base form.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using SelfServiceComman;
using System.ServiceModel;
using ValriRix;

namespace AdminConsole
{
    public partial class FormMain : FormBase
    {
        private void FormMain_Load(object sender, EventArgs e)
        {
            // A null client or an empty settings string leaves the form's default label and logo
            // unchanged.
            string displaySettings = commonClient == null ? null : commonClient.GetDisplaySettings(out _);
            if (string.IsNullOrEmpty(displaySettings))
                return;

            string imageData = "";
            DisplaySettings ds = (DisplaySettings)SerializeHelper.SerializeFromString(displaySettings);
            var images = ds.images;
            var titles = ds.titles;
            // UseOneToAll picks the ALL entry for both image and title; otherwise the Admin
            // entries are used.
            if (ds.UseOneToAll)
            {
                imageData = images[AuthorizationType.ALL];
                lblAppName.Text = titles[AuthorizationType.ALL];
            }
            else
            {
                imageData = images[AuthorizationType.Admin];
                lblAppName.Text = titles[AuthorizationType.Admin];
            }

            byte[] img = (byte[])SerializeHelper.SerializeFromString(imageData);

            using (MemoryStream ms = new MemoryStream(img))
            {
                try
                {
                    // Copying into a new Bitmap lets pbLogo keep the image after the stream and
                    // temporary image are disposed; decode errors are swallowed, keeping the
                    // existing logo.
                    using (Image tmp = Image.FromStream(ms))
                        pbLogo.Image = new Bitmap(tmp);
                }
                catch { }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }

}
