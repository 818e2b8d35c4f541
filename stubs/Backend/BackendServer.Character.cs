// Stands in for the game's server: the characters' endpoints (outfits, textures, bundles, avatar pictures). Part of BackendServer.
using System;
using System.Collections.Generic;

namespace Backend
{
    public partial class BackendServer
    {
        partial class User
        {
            public string tcgAvatar;
        }

        /// <summary>
        /// The files the server hands out unsigned under /files/ (the file store: clothes' textures
        /// and asset bundles it was given, and the uploaded avatar pictures), by key.
        /// </summary>
        public readonly Dictionary<string, byte[]> Files = new Dictionary<string, byte[]>();

        /// <summary>The address under which the file of this key is served.</summary>
        public string FileUrl(string key) => new Uri(new Uri(ApiUrl), "/files/" + key).ToString();

        (int, object)? ServeFile(string path)
        {
            if (!path.StartsWith("/files/") || !Files.TryGetValue(path.Substring(7), out byte[] content)) return null;
            return (200, content);
        }

        (int, object)? CharacterApi(Call call)
        {
            if (call.route != "POST item/upload-tcg-avatar" && call.route != "POST item/update-tcg-avatar-on-s3") return null;
            if (!call.files.TryGetValue("file", out byte[] picture))
                return (400, new { success = false, msg = "File missing" });
            if (call.route == "POST item/upload-tcg-avatar")
            {
                string key = "Avatars/" + call.me.wallet + ".png";
                Files[key] = picture;
                call.me.tcgAvatar = FileUrl(key);
                return (200, new { success = true, data = new { file = call.me.tcgAvatar }, msg = "Avatar uploaded" });
            }
            // Only the caller's own picture may be overwritten.
            call.form.TryGetValue("fileName", out string name);
            if (call.me.tcgAvatar == null || name == null || FileUrl(name) != call.me.tcgAvatar)
                return (403, new { success = false, msg = "Not your avatar" });
            Files[name] = picture;
            return (200, new { success = true, data = new { Location = call.me.tcgAvatar, Key = name }, msg = "Avatar updated" });
        }
    }
}
