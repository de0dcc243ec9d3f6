/*
 * Describes one library image, or a placeholder when none exists. Its name, label area, default
 * flag and special folder are all parsed from the relative path at construction, and the bitmap is
 * read from disk only when Image is first used.
 */
using CrashDraw.Properties;
using Core;
using Core.Extensions;
using System.Drawing;
using System.IO;
using System;

namespace CrashDraw.Collections
{
    public class ImageLibraryImage
    {
        private Image _image;


        public ImageLibraryImage()
        {
            _image = Resources.MissingImage;
            Name = Resources.MissingImageName;


            IsMissing = true;
        }
        public ImageLibraryImage(string relativePath)
        {
            Name = Path.GetFileNameWithoutExtension(relativePath);

            RelativePath = relativePath;
            var parts = Name.Split('-');
            if(parts.Length > 1)
            {
                // For "Car-10,20,30,40" the numbers become a Rectangle at (10,20) sized 30x40 and
                // Name becomes "Car". Only the text after the first hyphen is examined.
                var numbers = parts[1].Split(',');
                if (numbers.Length == 4)
                {
                    // LabelArea stays empty unless all four numbers are parsed and assigned.
                    var rect = Rectangle.Empty;
                    Utility.Try(() =>
                        rect = new Rectangle(
                            int.Parse(numbers[0]), int.Parse(numbers[1]), int.Parse(numbers[2]), int.Parse(numbers[3])),
                        failAssert: false);
                    LabelArea = rect;
                }
                // An all-zero rectangle also counts as empty, so in that case the hyphen suffix
                // stays in Name.
                if (!LabelArea.IsEmpty)
                {
                    Name = parts[0];
                }
            }
            // This check runs after the suffix is removed, so "_Car-1,2,3,4" gives Name "Car" with
            // IsDefault set.
            if(Name.StartsWith("_"))
            {
                IsDefault = true;
                Name = Name.Substring(1);
            }


            SpecialFolder = ImageLibrary.IsSpecialFolder(Path.GetDirectoryName(relativePath));
        }


        public Image Image
        {
            get
            {
                if(_image == null)
                {
                    Utility.Try(() =>
                    {
                        // Image.FromFile holds the file open while the image lives, so the copy is
                        // kept and the loaded image is disposed at once.
                        using (var tempImage = Image.FromFile(Path.Combine(ImageLibrary.BasePath, RelativePath)))
                        {
                            _image = tempImage.Copy();
                        }
                    }, failAssert: false);
                    // Any load failure falls back to the placeholder image and marks this entry
                    // missing.
                    if (_image == null)
                    {
                        _image = Resources.MissingImage;
                        IsMissing = true;
                    }
                }
                return _image;
            }
        }

        public bool IsDefault { get; }

        public bool IsMissing { get; private set; }

        public Rectangle LabelArea { get; }

        public string Name { get; }

        private string RelativePath { get; }

        public ImageLibrarySpecialFolders SpecialFolder { get; }

        public void UnloadImage()
        {
            if(_image != null)
            {
                _image.Dispose();
                _image = null;
            }
        }
    }
}
