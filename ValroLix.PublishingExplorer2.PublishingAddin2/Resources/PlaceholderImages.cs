// Build tool, not part of the add-in: writes PublishingExplorerControl.resources with blank placeholder
// art (no pictures), the 13 toolbar and menu images and the ImageList stream of 52 images that the
// Designer reads.
// It runs under Mono, whose ImageListStreamer cannot serialize a fresh instance: its image fields are
// set by reflection first.
using System;
using System.Drawing;
using System.Reflection;
using System.Resources;
using System.Runtime.Serialization;
using System.Windows.Forms;

static class PlaceholderImages
{
    static void Main(string[] args)
    {
        var streamer = (ImageListStreamer)FormatterServices.GetUninitializedObject(typeof(ImageListStreamer));
        var images = new Image[52];
        for (int i = 0; i < images.Length; i++)
        {
            images[i] = new Bitmap(16, 16);
        }
        typeof(ImageListStreamer).GetField("images", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(streamer, images);
        typeof(ImageListStreamer).GetField("image_size", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(streamer, new Size(16, 16));
        using (var writer = new ResourceWriter(args[0]))
        {
            writer.AddResource("imageList.ImageStream", streamer);
            foreach (var name in "getLatestVersion checkout checkin undoCheckout btnSettings btnNewConnection btnDeleteConnection btnExit btnAssemble btnGetLatestVersion btnCheckout btnCheckin btnUndoCheckout".Split(' '))
            {
                // A flat grey square, so that the image-only toolbar buttons can be seen.
                var image = new Bitmap(16, 16);
                using (var graphics = Graphics.FromImage(image))
                {
                    graphics.Clear(Color.Silver);
                }
                writer.AddResource(name + ".Image", image);
            }
        }
    }
}
