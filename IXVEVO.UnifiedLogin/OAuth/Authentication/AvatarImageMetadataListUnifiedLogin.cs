/*
 * Holds one shared list of avatar image metadata records and looks up an image ID by avatar name,
 * or a name by image ID. The single instance is built by the static constructor with
 * AvatarImageMetadatas still null, so something must assign the list before either lookup runs;
 * LINQ's Where throws ArgumentNullException on a null source. Both lookups read through Instance
 * rather than the current object, so calling them on any other instance still queries the shared
 * list.
 */
using System.Collections.Generic;
using System.Linq;

namespace IXVEVO.UnifiedLogin.Utilities
{
    public class AvatarImageMetadataListUnifiedLogin
    {
        public List<AvatarImageMetadata> AvatarImageMetadatas { get; set; }

        /// <summary>
        /// Plain property bag for one avatar image record; every property reads and writes its own
        /// backing field with no checks.
        /// </summary>
        public class AvatarImageMetadata
        {
            string _imageId;
            string _name;
            string _category;
            string _globalHost;
            string _thumbnailHash;
            string _imageHash;
            string _sizeType;
            /// <summary>
            /// The numeric fields are nullable, so a size, dimension or timestamp that was never
            /// set stays null instead of reading as 0.
            /// </summary>
            long? _sizeInMb;
            long? _width;
            long? _height;
            long? _createdAt;
            long? _updatedAt;

            public string Name
            {
                get
                {
                    return _name;
                }
                set
                {
                    _name = value;
                }
            }

            public string ImageId
            {
                get
                {
                    return _imageId;
                }
                set
                {
                    _imageId = value;
                }
            }

            public string Category
            {
                get
                {
                    return _category;
                }
                set
                {
                    _category = value;
                }
            }

            public string GlobalHost
            {
                get
                {
                    return _globalHost;
                }
                set
                {
                    _globalHost = value;
                }
            }

            public string ThumbnailHash
            {
                get
                {
                    return _thumbnailHash;
                }
                set
                {
                    _thumbnailHash = value;
                }
            }

            public string ImageHash
            {
                get
                {
                    return _imageHash;
                }
                set
                {
                    _imageHash = value;
                }
            }

            public string SizeType
            {
                get
                {
                    return _sizeType;
                }
                set
                {
                    _sizeType = value;
                }
            }

            public long? SizeInMb
            {
                get
                {
                    return _sizeInMb;
                }
                set
                {
                    _sizeInMb = value;
                }
            }

            public long? Width
            {
                get
                {
                    return _width;
                }
                set
                {
                    _width = value;
                }
            }

            public long? Height
            {
                get
                {
                    return _height;
                }
                set
                {
                    _height = value;
                }
            }

            public long? CreatedAt
            {
                get
                {
                    return _createdAt;
                }
                set
                {
                    _createdAt = value;
                }
            }

            public long? UpdatedAt
            {
                get
                {
                    return _updatedAt;
                }
                set
                {
                    _updatedAt = value;
                }
            }
        }

        static readonly AvatarImageMetadataListUnifiedLogin _instance;
        public static AvatarImageMetadataListUnifiedLogin Instance { get { return _instance; } }

        /// <summary>
        /// Runs once before the first use of the type, so Instance is never null, although its list
        /// starts out null.
        /// </summary>
        static AvatarImageMetadataListUnifiedLogin()
        {
            _instance = new AvatarImageMetadataListUnifiedLogin();
        }

        /// <summary>
        /// When several records share a name, the first one in list order wins; when none matches,
        /// FirstOrDefault gives null and the ?. operator makes the result null.
        /// </summary>
        public string getAvatarIdFromAvatarName(string avatarName)
        {
            return Instance.AvatarImageMetadatas.Where(x => x.Name == avatarName).FirstOrDefault()?.ImageId;
        }

        /// <summary>
        /// Mirror of the lookup above: the first record with a matching ImageId supplies the name,
        /// and no match returns null.
        /// </summary>
        public string getAvatarNameFromAvatarId(string avatarId)
        {
            return Instance.AvatarImageMetadatas.Where(x => x.ImageId == avatarId).FirstOrDefault()?.Name;
        }

    }
}
