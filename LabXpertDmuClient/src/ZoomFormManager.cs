/*
 * Keeps one shared zoom window for histogram, scatter and scan images, and builds a new one
 * whenever the old one is disposed. Each image method sets the theme font, loads the image, then
 * shows the window and brings it to front. Text zoom opens a new window every call.
 */
using System.Drawing;
using Quavito.Hematology.PublicControls;

namespace LabXpertDmuClient
{
  public static class ZoomFormManager
  {    
    public static ZoomImageForm Show2DZoomForm
    {
      get
      {
        // After the window is closed and disposed, the next access builds a fresh one.
        if (null == show2DZoomForm || show2DZoomForm.IsDisposed)
        {
          show2DZoomForm = new ZoomImageForm();
        }

        return show2DZoomForm;
      }
      set
      {
        show2DZoomForm = value;
      }

    }

    private static ZoomImageForm show2DZoomForm = new ZoomImageForm();

    public static void ShowHist2DZoomForm(Image imge, Size picsize)
    {
      Show2DZoomForm.Font = ThemeManager.Instance.ContentFont;
      Show2DZoomForm.ShowHist(imge, picsize);
      Show2DZoomForm.Show();
      Show2DZoomForm.BringToFront();
    }

    public static void ShowScatter2DZoomForm(Image imge, Size picsize)
    {
      Show2DZoomForm.Font = ThemeManager.Instance.ContentFont;
      Show2DZoomForm.ShowScatter(imge, picsize);
      Show2DZoomForm.Show();
      Show2DZoomForm.BringToFront();
    }

    public static void ShowScan2DZoomForm(Image image, Size picsize)
    {
      Show2DZoomForm.Font = ThemeManager.Instance.ContentFont;
      Show2DZoomForm.ShowScan(image, picsize, 3);
      Show2DZoomForm.Show();
      Show2DZoomForm.BringToFront();
    }

    public static void ShowTextZoomForm(string title, string msg)
    {
      // This form is not cached, so repeated calls open separate windows.
      ZoomTextForm textZoomForm = new ZoomTextForm(title, msg);
      textZoomForm.Show();
      textZoomForm.BringToFront();
    }
  }
}
