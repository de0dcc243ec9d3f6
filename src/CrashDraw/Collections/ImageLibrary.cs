/*
 * Scans the ImageLibrary directory beside the application, one folder deep, for PNG files. It
 * builds a case-insensitive name-to-image map and a per-folder list sorted by name. Lookups use
 * the name map, while enumeration and default queries walk the folder lists. Pixels load lazily
 * inside each ImageLibraryImage, and UnloadImages releases them.
 */
using CrashDraw.Properties;
using Core;
using Core.Extensions;
using System;
using System.Collections.Generic;
using System.IO;

namespace CrashDraw.Collections
{
    public class ImageLibrary
    {
        /// <summary>
        /// Cached on the first successful read and shared by every instance. It stays null when the
        /// check throws, so the next read tries again.
        /// </summary>
        private static string _basePath;


        /// <summary>
        /// Keyed by the parsed image name, so a label suffix or a leading underscore doesn't make
        /// two files distinct.
        /// </summary>
        private Dictionary<string, ImageLibraryImage> Map { get;  } = new(StringComparer.OrdinalIgnoreCase);
        private Dictionary<string, List<ImageLibraryImage>> MapFolder { get; } = new(StringComparer.OrdinalIgnoreCase);

        public ImageLibrary()
        {
            foreach(var folderPath in Directory.EnumerateDirectories(BasePath))
            {
                var folderName = Path.GetFileName(folderPath);
                var list = new List<ImageLibraryImage>();

                foreach(var filePath in Directory.EnumerateFiles(folderPath, "*.png"))
                {
                    var image = new ImageLibraryImage(Path.Combine(folderName, Path.GetFileName(filePath)));
                    // Names are unique across the whole library. When two folders hold the same
                    // parsed name, only the first one scanned is kept.
                    if(Find(image.Name) == null)
                    {
                        list.Add(image);
                        Map.Add(image.Name, image);
                    }
                }
                // Empty folders are never registered, which lets GetDefault rely on list[0]
                // existing.
                if(list.Count > 0)
                {
                    MapFolder.Add(folderName, list);
                    // Sorting after Add still works because MapFolder holds this same list
                    // reference.
                    list.Sort((i1, i2) => string.Compare(i1.Name, i2.Name, StringComparison.OrdinalIgnoreCase));
                }
            }
        }


        public static string BasePath
        {
            get
            {
                if(_basePath == null)
                {
                    var basePath = Path.Combine(Utility.GetApplicationPath(), "ImageLibrary");
                    if (!Directory.Exists(basePath))
                    {
                        throw new InvalidOperationException(
                            string.Format(
                                Resources.ErrorImageLibraryPathFormat,
                                basePath));
                    }
                    _basePath = basePath;
                }
                return _basePath;
            }
        }

        /// <summary>
        /// A false return from the callback stops the current folder and every later one.
        /// limitToFolder is compared with ==, so unlike the map lookups it is case-sensitive.
        /// </summary>
        public void EnumAll(Func<string, ImageLibraryImage, bool> callback, string limitToFolder = null)
        {
            EnumFolders((folder, array) =>
            {
                var keepGoing = true;
                if (limitToFolder == null || limitToFolder == folder)
                {
                    foreach (var image in array)
                    {
                        if (!callback(folder, image))
                        {
                            keepGoing = false;
                            break;
                        }
                    }
                }
                return keepGoing;
            });
        }

        public void EnumFolders(Func<string, ImageLibraryImage[], bool> callback)
        {
            foreach(var pair in MapFolder)
            {
                // Callbacks receive a copy, so they can't change the stored list.
                if(!callback(pair.Key, pair.Value.ToArray()))
                {
                    break;
                }
            }
        }

        public ImageLibraryImage Find(string name)
        {
            return Map.TryGetValue(name, out var libraryImage) ? libraryImage : null;
        }

        public string FindFolder(string name)
        {
            string result = null;
            EnumAll((folder, image) =>
            {
                if(string.Equals(name, image.Name, StringComparison.OrdinalIgnoreCase))
                {
                    result = folder;
                }
                // The scan ends once a match is found, and because names are unique at most one
                // folder can match.
                return result == null;
            });
            return result;
        }

        public ImageLibraryImage Get(string name)
        {
            // Never returns null; an unknown name gets a new placeholder with IsMissing set.
            return Find(name) ?? new ImageLibraryImage();
        }

        public ImageLibraryImage GetDefault(string folderName)
        {
            ImageLibraryImage result = null;
            // Throws KeyNotFoundException for a folder that is unknown or was empty.
            var list = MapFolder[folderName];
            foreach(var image in list)
            {
                if(image.IsDefault)
                {
                    result = image;
                    break;
                }
            }
            // When no file in the folder had a leading underscore, this falls back to the
            // alphabetically first image.
            return result ?? list[0];
        }

        public ImageLibraryImage[] GetImages(string folderName)
        {
            return MapFolder[folderName].ToArray();
        }

        public static ImageLibrarySpecialFolders IsSpecialFolder(string folderName)
        {
            // Matching ignores case, so a folder named "roads" gives Roads; a name that doesn't
            // parse gives None.
            return Enum.TryParse(folderName, true, out ImageLibrarySpecialFolders folder) ?
                folder : ImageLibrarySpecialFolders.None;
        }

        public static bool IsSpecialFolder(string folderName, ImageLibrarySpecialFolders folder)
        {
            return IsSpecialFolder(folderName) == folder;
        }

        public void UnloadImages()
        {
            foreach(var libraryImage in Map.Values)
            {
                // Each loaded image is disposed here, and the Image getter reloads it from disk on
                // its next read.
                libraryImage.UnloadImage();
            }
        }
    }
}
