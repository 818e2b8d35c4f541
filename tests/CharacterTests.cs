using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Backend;
using CCGKit;
using UnityEngine;
using Xunit;

public class CharacterTests
{
    /// <summary>
    /// An outfit of trousers and a hoodie (asset bundles, their addresses in the catalogue) and a
    /// skin texture, stored on the server; the other slots are left empty.
    /// </summary>
    static string Outfit(BackendServer server)
    {
        server.Files["tex/skin_tan.png"] = new Texture2D(8, 4).EncodeToPNG();
        server.Files["bundles/jeans"] = Encoding.UTF8.GetBytes("jeans");
        server.Files["bundles/hoodie"] = Encoding.UTF8.GetBytes("hoodie");
        var group = new ItemsCategory();
        group.items.Add(new Item_wimMac { id = 11, assetLinkWindows = server.FileUrl("bundles/jeans") });
        group.items.Add(new Item_wimMac { id = 12, assetLinkWindows = server.FileUrl("bundles/hoodie") });
        OnlineMultiplayerManager.Instance.data = new ItemsCatalogue();
        OnlineMultiplayerManager.Instance.data.data.Add(group);
        var outfit = new SavingCharacterDataClass();
        outfit.myItemObj.Add(new Item { ItemID = 11, ItemName = "jeans", ItemType = "Legs" });
        outfit.myItemObj.Add(new Item { ItemID = 12, ItemName = "hoodie", ItemType = "Chest" });
        outfit.myItemObj.Add(new Item { ItemName = "skin_tan", ItemType = "Skin", ItemLinkIOS = server.FileUrl("tex/skin_tan.png") });
        foreach (string type in new[] { "Feet", "Hair", "Eyes", "Lip" }) outfit.myItemObj.Add(new Item { ItemName = "", ItemType = type });
        return JsonUtility.ToJson(outfit);
    }

    /// <summary>
    /// The character model as its scene holds it, under `root`: an empty item database, the
    /// default clothes worn, a head with skin and lip materials, eyes and an arm.
    /// </summary>
    static GameObject Model(GameObject root)
    {
        var model = new GameObject("Model");
        model.transform.SetParent(root.transform);
        model.AddComponent<Animator>();
        model.AddComponent<Equipment>();
        model.AddComponent<ItemDatabase>();
        var clothes = Host.Fill(model.AddComponent<DefaultClothes>());
        var head = clothes.MyHead.AddComponent<Renderer>();
        head.materials = new[] { new Material(), new Material() };
        var arm = new GameObject("Arm");
        model.AddComponent<CharcterBodyParts>().m_BodyParts = new List<GameObject> { arm };
        foreach (Renderer r in new[] { clothes.myeyeball1, clothes.myeyeball2, head, arm.AddComponent<Renderer>() })
            foreach (Material m in r.materials) m.mainTexture = new Texture2D(2, 2);
        foreach (var (type, name) in new[] { ("Legs", "MDpant"), ("Chest", "MDshirt"), ("Feet", "MDshoes"), ("Hair", "MDhairs") })
            clothes.AddOrRemoveClothes("", type, name, 0);
        return model;
    }

    /// <summary>The opponent's model with its picture camera, as the match scene holds them.</summary>
    static GameObject Opponent()
    {
        var root = new GameObject("Opponent");
        GameObject model = Model(root);
        model.AddComponent<GetopponentCloths>().parentObject = root;
        var shot = Host.Fill(new GameObject("Camera").AddComponent<OpponentScreenshot>());
        shot.transform.SetParent(root.transform);
        shot.camera.targetTexture = new RenderTexture(64, 64, 24);
        return model;
    }

    static void AssertDressed(GameObject model, string textures)
    {
        var worn = model.GetComponent<Equipment>();
        Assert.Equal(new[] { "jeans", "hoodie", "MDshoes", "MDhairs" }, new[] { worn.wornLegs.name, worn.wornChest.name, worn.wornBoots.name, worn.wornHair.name });
        Assert.Equal(8, model.GetComponent<DefaultClothes>().MyHead.GetComponent<Renderer>().materials[0].mainTexture.width);
        Assert.Equal(8, model.GetComponent<CharcterBodyParts>().m_BodyParts[0].GetComponent<Renderer>().material.mainTexture.width);
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, textures, "skin_tan.png")));
    }

    static int Width(byte[] png)
    {
        var image = new Texture2D(2, 2);
        image.LoadImage(png);
        return image.width;
    }

    // E1: the saved outfit is downloaded and put on, then the picture goes up as a new avatar;
    // with an avatar on record, the next picture overwrites it at the same address; with the
    // server gone, neither overwriting nor uploading anew changes the picture on record.
    [Fact]
    public void PlayerIsDressedFromTheSavedOutfitAndItsPictureUploaded()
    {
        using var backend = new BackendFixture();
        backend.SignIn();
        Host.Load(() =>
        {
            new GameObject("OnlineMultiplayerManager").AddComponent<OnlineMultiplayerManager>();
            new GameObject("PhotonNetworkManager").AddComponent<PhotonNetworkManager>();
            new GameObject("LeagueManager").AddComponent<LeagueManager>();
        });
        File.WriteAllText(Application.persistentDataPath + "/SavingCharacterDataClass.json", Outfit(backend.Server));
        GameObject model = null;
        MyScreenshotHandler shot = null;
        Host.Load(() =>
        {
            var root = new GameObject("Player");
            model = Model(root);
            shot = Host.Fill(new GameObject("Camera").AddComponent<MyScreenshotHandler>());
            shot.transform.SetParent(root.transform);
            shot.isPlayer = true;
            shot.camera.targetTexture = new RenderTexture(64, 64, 24);
            model.GetComponent<DefaultClothes>().screenshotHandler = shot;
            model.AddComponent<GetCharacterFromWELRANIX>();
        });

        Assert.True(Host.RunUntil(() => LeagueManager.Instance.userDetails?.data.tcgAvatar != null, 30));
        AssertDressed(model, "player");
        string key = "Avatars/" + UserStatics.walletAddress + ".png";
        Assert.Equal(backend.Server.FileUrl(key), LeagueManager.Instance.userDetails.data.tcgAvatar);
        Assert.Equal(64, Width(backend.Server.Files[key]));
        Assert.Equal(64, Width(File.ReadAllBytes(Application.persistentDataPath + "/PlayerScreenshot.png")));

        shot.camera.targetTexture = new RenderTexture(128, 128, 24);
        shot.takeScreenshot();
        Assert.True(Host.RunUntil(() => Width(backend.Server.Files[key]) == 128, 10));
        Assert.Equal(backend.Server.FileUrl(key), LeagueManager.Instance.userDetails.data.tcgAvatar);

        backend.Server.Stop();

        shot.takeScreenshot();
        Host.RunFor(3);
        Assert.Equal(backend.Server.FileUrl(key), LeagueManager.Instance.userDetails.data.tcgAvatar);
        LeagueManager.Instance.userDetails.data.tcgAvatar = "";
        shot.takeScreenshot();
        Host.RunFor(3);
        Assert.Equal("", LeagueManager.Instance.userDetails.data.tcgAvatar);
        Assert.Empty(Host.Exceptions);
    }

    // E2: against the AI no outfit is sent at the match start and its model keeps the scene's look;
    // the outfit the other player's side sends goes through the host to this one, which dresses
    // the opponent model and writes its picture.
    [Fact]
    public void OpponentIsDressedOnlyFromTheOtherPlayersOutfit()
    {
        using var backend = new BackendFixture();
        GameObject model = null;
        string picture = Application.persistentDataPath + "/OpponentScreenshot.png", outfit = null;
        Host.SceneBuilders["_Game"] = () =>
        {
            model = Opponent();
            File.WriteAllText(Application.persistentDataPath + "/SavingCharacterDataClass.json", outfit = Outfit(backend.Server));
        };
        DemoHumanPlayer human = BattleTests.Battle(backend);
        Assert.False(Host.RunUntil(() => File.Exists(picture), 10));
        Assert.Equal("MDpant", model.GetComponent<Equipment>().wornLegs.name);

        // The other player's side sends its outfit at its match start (here that side is the AI's, 99).
        human.manager.Rpc_PlayerCloths(outfit, 99);
        Assert.True(Host.RunUntil(() => File.Exists(picture), 30));
        AssertDressed(model, "Opponent");
        Assert.Equal(64, Width(File.ReadAllBytes(picture)));
        Assert.Empty(Host.Exceptions);
    }

    // A part the server answers with an error (here: not found) is neither put on nor cached: the
    // player's trousers bundle, and the lip and eye textures of the player and the opponent.
    [Fact]
    public void PartsTheServerAnswersWithAnErrorAreNeitherPutOnNorCached()
    {
        using var backend = new BackendFixture();
        Host.Load(() => new GameObject("OnlineMultiplayerManager").AddComponent<OnlineMultiplayerManager>());
        string outfit = Outfit(backend.Server), missing = backend.Server.FileUrl("tex/missing.png");
        backend.Server.Files.Remove("bundles/jeans");
        GetCharacterFromWELRANIX player = null;
        GetopponentCloths opponent = null;
        Host.Load(() =>
        {
            player = Model(new GameObject("Player")).AddComponent<GetCharacterFromWELRANIX>();
            opponent = Opponent().GetComponent<GetopponentCloths>();
        });
        player._CharacterData = JsonUtility.FromJson<SavingCharacterDataClass>(outfit);

        player.StartCoroutine(player.GetAssetBundle(null, null, "Legs", "0", "jeans", 0));
        foreach (string type in new[] { "Lip", "Eyes" })
        {
            player.StartCoroutine(player.GetAssetBundle(null, missing, type, "0", type + "_red", 0));
            opponent.StartCoroutine(opponent.GetAssetBundle(null, missing, type, "0", type + "_red", 0));
        }
        Host.RunFor(5);

        Assert.Equal("MDpant", player.GetComponent<Equipment>().wornLegs.name);
        Assert.DoesNotContain(player.GetComponent<ItemDatabase>().itemList, x => x.ItemName == "jeans");
        foreach (string folder in new[] { "player", "Opponent" })
            foreach (string type in new[] { "Lip", "Eyes" })
                Assert.False(File.Exists(Path.Combine(Application.persistentDataPath, folder, type + "_red.png")));
        Assert.Empty(Host.Exceptions);
    }

    // An opponent's bundle that is never found (a host answering each request with not found) is
    // tried a few times, two seconds apart, and then left; the other parts go on.
    [Fact]
    public void OpponentsBundleThatKeepsFailingIsTriedOnlyAFewTimes()
    {
        using var backend = new BackendFixture();
        var notFound = new TcpListener(IPAddress.Loopback, 0);
        notFound.Start();
        int tries = 0;
        Task.Run(async () =>
        {
            while (true)
            {
                using TcpClient client = await notFound.AcceptTcpClientAsync();
                await client.GetStream().ReadAsync(new byte[4096]);
                Interlocked.Increment(ref tries);
                await client.GetStream().WriteAsync(Encoding.ASCII.GetBytes("HTTP/1.1 404 Not Found\r\nContent-Length: 0\r\nConnection: close\r\n\r\n"));
            }
        });
        Host.Load(() => new GameObject("OnlineMultiplayerManager").AddComponent<OnlineMultiplayerManager>());
        string outfit = Outfit(backend.Server);
        OnlineMultiplayerManager.Instance.data.data[0].items[0].assetLinkWindows = "http://127.0.0.1:" + ((IPEndPoint)notFound.LocalEndpoint).Port + "/bundles/jeans";
        GameObject model = null;
        Host.Load(() => model = Opponent());

        model.GetComponent<GetopponentCloths>().updatecloth(outfit);
        Host.RunFor(20);
        notFound.Stop();

        Assert.Equal(4, tries);
        Assert.Equal("MDpant", model.GetComponent<Equipment>().wornLegs.name);
        Assert.Equal("hoodie", model.GetComponent<Equipment>().wornChest.name);
        Assert.Empty(Host.Exceptions);
    }
}
