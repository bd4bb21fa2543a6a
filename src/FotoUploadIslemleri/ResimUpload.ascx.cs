/*
 * Handles a two-postback image crop. The upload click saves a JPEG or PNG under a random name in a
 * temp folder, keeps that name and its extension in session, and switches to the crop panel. The
 * crop click reads a rectangle from the hidden fields, copies that area into a new bitmap, and
 * saves it as JPEG in the photo folder. It then clears the session and deletes the temp file. The
 * upload must come first; otherwise the crop click returns the user to the upload panel.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Drawing;

namespace FotoUploadIslemleri
{
    public partial class ResimUpload : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        protected void btnYukle_Click(object sender, EventArgs e)
        {
            // When no file was posted, nothing happens and no message is set.
            if (fUpload.HasFile)
            {
                try
                {
                    string strPath = "~/Upload/Temp/";
                    // GetExtension keeps the leading dot, so "a.JPG" gives ".JPG", which the
                    // lowercase check accepts.
                    string strextension = System.IO.Path.GetExtension(fUpload.FileName);

                    if (strextension.ToLower() == ".jpeg" || strextension.ToLower() == ".jpg" || strextension.ToLower() == ".png")
                    {
                        // Format "N" yields 32 hex digits with no hyphens, and the original
                        // extension is appended.
                        string strFileName = Guid.NewGuid().ToString("N") + strextension;
                        fUpload.SaveAs(System.Web.HttpContext.Current.Server.MapPath(strPath) + strFileName);
                        imgCrop.ImageUrl = strPath + strFileName;

                        pnlResimUpload.Visible = false;
                        pnlResimCrop.Visible = true;
                        lblBilgi2.Text = "Resim üzerinde seçim yaparak istediğiniz bölgeyi kırpın lütfen...";

                        // btnKes_Click reads these two keys later.
                        Session.Add("strFileName", strFileName);
                        Session.Add("strFileExt", strextension);
                    }
                    else
                    {
                        this.lblHata.Text = "Resim dosyanız JPG yada PNG uzantılı olabilir !";
                    }
                }
                catch (Exception)
                {
                    // A failure in MapPath or SaveAs only sets this message; the panels stay as
                    // they were.
                    this.lblHata.Text = "Resim dosyanız yüklenemedi !";
                }
            }
        }

        protected void btnKes_Click(object sender, EventArgs e)
        {
            if (Session["strFileName"] == null)
            {
                // Reuses the link handler to switch back to the upload panel before showing the
                // error.
                lbtnYeniResim_Click(sender, e);
                this.lblHata.Text = "Resim dosyanız bulunamadı, lütfen yeniden yükleyin !";
                return;
            }

            int intX, intY, intW, intH;
            if (!int.TryParse(this.X.Value, out intX) || !int.TryParse(this.Y.Value, out intY) ||
                !int.TryParse(this.W.Value, out intW) || !int.TryParse(this.H.Value, out intH) || intW <= 0 || intH <= 0)
            {
                // A non-numeric value, or a zero or negative width or height, lands here; the temp
                // image is shown again and nothing is cropped.
                imgCrop.ImageUrl = "~/Upload/Temp/" + Session["strFileName"];
                return;
            }

            String strFileName = Session["strFileName"].ToString();
            String strFileExt = Session["strFileExt"].ToString();

            ResimCrop(strFileName, intW, intH, intX, intY, strFileExt);
        }

        private void ResimCrop(String strFileName, int w, int h, int x, int y, String strFileExt)
        {
            String strPath = "~/Upload/Foto/";
            String strPathTemp = "~/Upload/Temp/";

            System.Random t_Random = new Random();
            String t_strName = Request.ServerVariables["REMOTE_ADDR"].Replace(':', '-') + "." + t_Random.Next(100, 10000000).ToString() + strFileExt;

            using (Bitmap bitmap = new Bitmap(Server.MapPath(strPathTemp + strFileName)))
            {
                Bitmap bitmapCrop = new Bitmap(w, h, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
                bitmapCrop.SetResolution(96, 96);

                Graphics graphics = Graphics.FromImage(bitmapCrop);
                graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                // The source and destination rectangles are the same size, so the copy is 1:1.
                // With x=50, y=20, w=200 and h=100, it copies columns 50–249 and rows 20–119.
                graphics.DrawImage(bitmap,
                    new Rectangle(0, 0, w, h),
                    new Rectangle(x, y, w, h),
                    GraphicsUnit.Pixel);

                // The output is always JPEG-encoded, whatever extension the name carries.
                bitmapCrop.Save(System.Web.HttpContext.Current.Server.MapPath(strPath) + t_strName, System.Drawing.Imaging.ImageFormat.Jpeg);

                pnlResimUpload.Visible = false;
                pnlResimCrop.Visible = true;
                imgCrop.Visible = false;
                btnKes.Visible = false;
                pnlYeniResimYukle.Visible = true;
                imgCropped.ImageUrl = strPath + t_strName;
                lblBilgi.Text = "<br />Resim boyutlandırıldı ve yüklendi...";

                // Clear removes every session value, so a repeated crop click takes the null-name
                // branch.
                Session.Clear();
            }

            // Runs after the using block disposes the source Bitmap, which holds the file open
            // while it is alive.
            System.IO.File.Delete(System.Web.HttpContext.Current.Server.MapPath(strPathTemp) + strFileName);
        }

        /// <summary>
        /// Only the two panels are toggled; the visibility changes made by ResimCrop remain.
        /// </summary>
        protected void lbtnYeniResim_Click(object sender, EventArgs e)
        {
            pnlResimUpload.Visible = true;
            pnlResimCrop.Visible = false;
        }
    }
}
