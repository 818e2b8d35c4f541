/*
 * Dresses an opponent character from an outfit record given as JSON, then photographs it once
 * every slot is filled. updatecloth parses the record and starts a coroutine that walks the item
 * list in order, waiting for each item's GetAssetBundle run before starting the next. Eyes, Skin
 * and Lip items are PNG textures cached under the Opponent folder in persistent data. Any other
 * item is an asset bundle: its link comes from the multiplayer catalogue, and it is registered in
 * ItemDatabase before DefaultClothes.ChangeCostume puts it on. ClothesLoadStatus then polls the
 * worn parts and head materials once a second until all seven slots are marked, applies the saved
 * properties, and only then is the screenshot taken.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Networking;
using Newtonsoft.Json;
using UnityEngine.Rendering;

public class GetopponentCloths : MonoBehaviour
{

    /// <summary>
    /// Name handed to JustBindCall when the part is already in ItemDatabase. processIenum clears it
    /// before each item, so a name left from the previous item is not carried over.
    /// </summary>
    private string ClothSlugName = "";

    /// <summary>
    /// Set in Awake; when there are several instances, the one awakened last is the one reachable
    /// here.
    /// </summary>
    public static GetopponentCloths Instance;

    Animator animation;
    /// <summary>
    /// Holds the bundle from the download in progress. GetAssetBundle sets it to null before each
    /// bundle request, and switchCaseCall reads it and then unloads it.
    /// </summary>
    public AssetBundle bundle;
    public AssetBundleRequest newRequest;
    private bool ItemAlreadyExists;

    /// <summary>
    /// This flag and NotNeedtoDownload are both reset to true at the start of every GetAssetBundle
    /// call. They are set false together when the part's name is already in ItemDatabase, which
    /// skips the download and binds by name.
    /// </summary>
    bool NeedtoDownload = true;
    private string Default = "";
    /// <summary>
    /// Parsed outfit. GetAssetBundle looks up an item's ItemID here using the index string it
    /// receives, so this must stay unchanged while the items load.
    /// </summary>
    private SavingCharacterDataClass _CharacterData;
    private bool NotNeedtoDownload = true;

    public Equipment equipment;
    /// <summary>
    /// Cleared by updatecloth and set by ClothesLoadStatus; the status loop keeps running until it
    /// turns true.
    /// </summary>
    public bool areAllCharacterItemsLoaded = false;
    /// <summary>
    /// Raw outfit JSON, kept so that ClothesLoadStatus can pass it to
    /// DefaultClothes.ApplySavedProperties.
    /// </summary>
    string outfitJson;
    /// <summary>
    /// Root hidden by DisableOpponentCharacter; the OpponentScreenshot is looked up beneath it.
    /// </summary>
    public GameObject parentObject;
    private void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        // Both components come from this same GameObject, and SetTrigger relies on Start having
        // run first.
        animation = GetComponent<Animator>();
        equipment = GetComponent<Equipment>();
    }

    public void SetTrigger(string trigger)
    {
        animation.SetTrigger(trigger);
    }

    public void DisableOpponentCharacter()
    {
        parentObject.SetActive(false);
    }

    /// <summary>
    /// Dresses the opponent in the outfit the match handed on (a SavingCharacterDataClass as JSON).
    /// </summary>
    public void updatecloth(string data)
    {
        outfitJson = data;
        _CharacterData = JsonUtility.FromJson<SavingCharacterDataClass>(data);
        // Reset before the coroutine starts, because ClothesLoadStatus polls only while this is
        // false. A true value left from an earlier outfit would skip the check entirely.
        areAllCharacterItemsLoaded = false;
        StartCoroutine(processIenum());
    }

    /// <summary>
    /// Loads the items one at a time in list order, then takes the opponent's picture once every
    /// part is in place.
    /// </summary>
    IEnumerator processIenum()
    {
        // Each item's coroutine is yielded on, so its first download attempt and binding finish
        // before the next item begins.
        for (int i = 0; i < _CharacterData.myItemObj.Count; i++)
        {
            Item item = _CharacterData.myItemObj[i];
            ClothSlugName = "";
            // The index is passed as a string, and GetAssetBundle parses it back to find the
            // item's ItemID; characterIndex is always 0 from here.
            yield return StartCoroutine(processIenum(item.ItemLinkAndroid, item.ItemLinkIOS, item.ItemType, i.ToString(), item.ItemName, 0));
        }
        // The screenshot waits until the status loop reports every slot filled.
        // GetComponentInChildren needs an OpponentScreenshot under parentObject.
        yield return StartCoroutine(ClothesLoadStatus(_CharacterData));
        parentObject.GetComponentInChildren<OpponentScreenshot>().takeScreenshot();
    }

    /// <summary>
    /// Polls once a second. Each pass walks the items and marks a slot flag when the worn part or
    /// texture matches the item. The flags are declared outside the while, so a slot stays marked
    /// across passes. A slot is only marked by an item of its own type, so the list needs an item
    /// for each of the seven types before the loop can end. When all seven are set, it applies the
    /// saved JSON, waits a second and sets areAllCharacterItemsLoaded, which ends the loop after
    /// the current pass.
    /// </summary>
    public IEnumerator ClothesLoadStatus(SavingCharacterDataClass CharacterData)
    {


        int itemsLoaded = 0;

        print("ClothesLoadStatusCo called!");
        bool areShoesLoaded = false,
            isShirtLoaded = false,
            isPantsLoaded = false,
            isHairLoaded = false,
            eyes = false,
            skin = false,
            lips = false;

        while (!areAllCharacterItemsLoaded)
        {
            for (int i = 0; i < CharacterData.myItemObj.Count; i++)
            {
               
                if (CharacterData.myItemObj[i].ItemType == "Legs")
                {
                    // The worn-name comparison runs first, so wornLegs must be non-null. A
                    // non-empty ItemName counts once that item is worn. An empty name counts only
                    // when the default mesh is worn.
                    if (CharacterData.myItemObj[i].ItemName == equipment.wornLegs.name && !string.IsNullOrEmpty(CharacterData.myItemObj[i].ItemName))
                    {
                        print(CharacterData.myItemObj[i].ItemType + "LOADED! -fentaria");
                        itemsLoaded++;
                        isPantsLoaded = true;
                    }
                    if (string.IsNullOrEmpty(CharacterData.myItemObj[i].ItemName) && equipment.wornLegs.name == "MDpant")
                    {
                        isPantsLoaded = true;
                    }
                }
                // Same two tests as Legs, against the worn chest mesh.
                if (CharacterData.myItemObj[i].ItemType == "Chest")
                {
                    if (CharacterData.myItemObj[i].ItemName == equipment.wornChest.name && !string.IsNullOrEmpty(CharacterData.myItemObj[i].ItemName))
                    {
                        print(CharacterData.myItemObj[i].ItemType + "LOADED! -fentaria");
                        itemsLoaded++;
                        isShirtLoaded = true;
                    }
                    if (string.IsNullOrEmpty(CharacterData.myItemObj[i].ItemName) && equipment.wornChest.name == "MDshirt")
                    {
                        isShirtLoaded = true;
                    }
                }
                // Same two tests as Legs, against the worn boots mesh.
                if (CharacterData.myItemObj[i].ItemType == "Feet")
                {
                    if (CharacterData.myItemObj[i].ItemName == equipment.wornBoots.name && !string.IsNullOrEmpty(CharacterData.myItemObj[i].ItemName))
                    {
                        print(CharacterData.myItemObj[i].ItemType + "LOADED! -fentaria");
                        itemsLoaded++;
                        areShoesLoaded = true;
                    }
                    if (string.IsNullOrEmpty(CharacterData.myItemObj[i].ItemName) && equipment.wornBoots.name == "MDshoes")
                    {
                        areShoesLoaded = true;
                    }
                }
                // Same two tests as Legs, against the worn hair mesh.
                if (CharacterData.myItemObj[i].ItemType == "Hair")
                {
                    if (CharacterData.myItemObj[i].ItemName == equipment.wornHair.name && !string.IsNullOrEmpty(CharacterData.myItemObj[i].ItemName))
                    {
                        print(CharacterData.myItemObj[i].ItemType + "LOADED! -fentaria");
                        itemsLoaded++;
                        isHairLoaded = true;
                    }
                    if (string.IsNullOrEmpty(CharacterData.myItemObj[i].ItemName) && equipment.wornHair.name == "MDhairs")
                    {
                        isHairLoaded = true;
                    }
                }
                if (CharacterData.myItemObj[i].ItemType == "Eyes")
                {
                    // Marked when the item name is non-empty or equals the eyeball texture's name.
                    // The left-hand comparison runs first, so myeyeball1 must have a material with
                    // a texture.
                    if (CharacterData.myItemObj[i].ItemName ==gameObject.GetComponent<DefaultClothes>().myeyeball1.material.mainTexture.name || !string.IsNullOrEmpty(CharacterData.myItemObj[i].ItemName))
                    {
                        print(CharacterData.myItemObj[i].ItemType + "LOADED! -fentaria");
                        itemsLoaded++;
                        eyes = true;
                    }
                    if (string.IsNullOrEmpty(CharacterData.myItemObj[i].ItemName))
                    {
                        eyes = true;
                    }
                }
                if (CharacterData.myItemObj[i].ItemType == "Skin")
                {
                    // Same test as Eyes, against head material 0, which JustBindCall fills for
                    // Skin.
                    if (CharacterData.myItemObj[i].ItemName == gameObject.GetComponent<DefaultClothes>().MyHead.GetComponent<Renderer>().materials[0].mainTexture.name || !string.IsNullOrEmpty(CharacterData.myItemObj[i].ItemName))
                    {
                        print(CharacterData.myItemObj[i].ItemType + "LOADED! -fentaria");
                        itemsLoaded++;
                        skin = true;
                    }
                    if (string.IsNullOrEmpty(CharacterData.myItemObj[i].ItemName))
                    {
                        skin = true;
                    }
                }
                if (CharacterData.myItemObj[i].ItemType == "Lip")
                {
                    // Same test as Eyes, against head material 1, which JustBindCall fills for
                    // Lip.
                    if (CharacterData.myItemObj[i].ItemName == gameObject.GetComponent<DefaultClothes>().MyHead.GetComponent<Renderer>().materials[1].mainTexture.name || !string.IsNullOrEmpty(CharacterData.myItemObj[i].ItemName))
                    {
                        print(CharacterData.myItemObj[i].ItemType + "LOADED! -fentaria");
                        itemsLoaded++;
                        lips = true;
                    }
                    if (string.IsNullOrEmpty(CharacterData.myItemObj[i].ItemName))
                    {
                        lips = true;
                    }
                }
                // Checked after every item rather than after the pass, so the saved properties are
                // applied as soon as the last slot is marked.
                if (areShoesLoaded && isHairLoaded && isPantsLoaded && isShirtLoaded && eyes && skin && lips)
                {
                    GetComponent<DefaultClothes>().ApplySavedProperties(outfitJson);
                    yield return new WaitForSeconds(1);
                    areAllCharacterItemsLoaded = true;

                }
            }
            yield return new WaitForSeconds(1);
        }
    }

    /// <summary>
    /// Wrapper that lets the caller wait on the whole GetAssetBundle run for one item.
    /// </summary>
    public IEnumerator processIenum(string androidUrl, string IOSurl, string itemtype, string j, string clothname, int characterIndex)
    {

        yield return StartCoroutine(GetAssetBundle(androidUrl, IOSurl, itemtype, j, clothname, characterIndex));
    }

    /// <summary>
    /// Returns the text of the locally saved outfit file when it exists, otherwise Default.
    /// </summary>
    public string GetJsonFolderData()
    {
        if (File.Exists(Application.persistentDataPath + "/SavingCharacterDataClass.json"))
        {
            return File.ReadAllText(Application.persistentDataPath + "/SavingCharacterDataClass.json");
        }
        else
        {
            return Default;
        }
    }

    /// <summary>
    /// Handles one item according to its type. Lip, Skin and Eyes are PNG textures, cached per name
    /// under the Opponent folder and fetched from iosurl on every platform; androidURL is only
    /// passed on to retries. Any other type is an asset bundle whose link comes from the
    /// multiplayer catalogue. The i string is the item's index in _CharacterData.myItemObj.
    /// </summary>
    public IEnumerator GetAssetBundle(string androidURL, string iosurl, string itemtype, string i, string clothname, int CharacterIndex, int retries = 0)
    {
        string tempname = clothname;
        NeedtoDownload = true;
        NotNeedtoDownload = true;
        switch (itemtype)
        {
            case "Lip":
                // Ends without binding when the URL or name is empty, or when the name would
                // resolve outside the Opponent folder.
                if (string.IsNullOrEmpty(iosurl) || string.IsNullOrEmpty(tempname) || OpponentTexturePath(tempname) == null) yield break;
                Debug.Log("Texture URL Print " + iosurl);
                // A cached PNG is bound directly, with no request made.
                if (File.Exists(OpponentTexturePath(tempname)))
                {
                    JustBindCall(itemtype, tempname, i, CharacterIndex);
                    yield break;
                }
                else
                    using (UnityWebRequest uwr = UnityWebRequestTexture.GetTexture(iosurl))
                    {
                        yield return uwr.SendWebRequest();
                        // A failed request is logged, nothing is bound and no retry is made.
                        if (uwr.result != UnityWebRequest.Result.Success)
                        {
                            Debug.Log(uwr.error);
                        }
                        else
                        {

                            // The downloaded texture is re-encoded to PNG so that
                            // LoadTextuerfromFIle can read it back from disk.
                            byte[] bytes = ((DownloadHandlerTexture)uwr.downloadHandler).texture.EncodeToPNG();
                            string destination = OpponentTexturePath(tempname);
                            if (!Directory.Exists(Application.persistentDataPath + "/Opponent/"))
                                Directory.CreateDirectory(Application.persistentDataPath + "/Opponent/");

                            // A file that already exists under the same name is kept rather than
                            // overwritten.
                            if (!File.Exists(destination))
                                File.WriteAllBytes(destination, bytes);
                            uwr.Dispose();
                            JustBindCall(itemtype, tempname, i, CharacterIndex);
                        }
                        uwr.Dispose();
                        yield break;
                    }

            case "Skin":
                if (string.IsNullOrEmpty(iosurl) || string.IsNullOrEmpty(tempname) || OpponentTexturePath(tempname) == null) yield break;
                Debug.Log("Texture URL Print " + iosurl);
                if (File.Exists(OpponentTexturePath(tempname)))
                {
                    JustBindCall(itemtype, tempname, i, CharacterIndex);
                    yield break;
                }
                else
                    using (UnityWebRequest uwr = UnityWebRequestTexture.GetTexture(iosurl))
                    {
                        yield return uwr.SendWebRequest();
                        // Same flow as Lip, except that a failed request ends without logging.
                        if (uwr.result == UnityWebRequest.Result.Success)
                        {

                            byte[] bytes = ((DownloadHandlerTexture)uwr.downloadHandler).texture.EncodeToPNG();
                            string destination = OpponentTexturePath(tempname);
                            if (!Directory.Exists(Application.persistentDataPath + "/Opponent/"))
                                Directory.CreateDirectory(Application.persistentDataPath + "/Opponent/");

                            if (!File.Exists(destination))
                                File.WriteAllBytes(destination, bytes);
                            uwr.Dispose();
                            JustBindCall(itemtype, tempname, i, CharacterIndex);
                        }
                        uwr.Dispose();
                        yield break;
                    }

            // Same flow as Lip, including logging the error on a failed request.
            case "Eyes":
                if (string.IsNullOrEmpty(iosurl) || string.IsNullOrEmpty(tempname) || OpponentTexturePath(tempname) == null) yield break;
                Debug.Log("Texture URL Print " + iosurl);
                if (File.Exists(OpponentTexturePath(tempname)))
                {
                    JustBindCall(itemtype, tempname, i, CharacterIndex);
                    yield break;
                }
                else
                    using (UnityWebRequest uwr = UnityWebRequestTexture.GetTexture(iosurl))
                    {
                        yield return uwr.SendWebRequest();
                        if (uwr.result != UnityWebRequest.Result.Success)
                        {
                            Debug.Log(uwr.error);
                        }
                        else
                        {

                            byte[] bytes = ((DownloadHandlerTexture)uwr.downloadHandler).texture.EncodeToPNG();
                            string destination = OpponentTexturePath(tempname);
                            if (!Directory.Exists(Application.persistentDataPath + "/Opponent/"))
                                Directory.CreateDirectory(Application.persistentDataPath + "/Opponent/");

                            if (!File.Exists(destination))
                                File.WriteAllBytes(destination, bytes);
                            uwr.Dispose();
                            JustBindCall(itemtype, tempname, i, CharacterIndex);
                        }
                        uwr.Dispose();
                        yield break;
                    }
            default:

                string tempurl = "";

                // Finds the first category whose items contain this ItemID and takes that entry's
                // Windows asset link. If that link is empty, the last non-empty link among that
                // category's items is used instead. No later category is searched.
                foreach (var category in OnlineMultiplayerManager.Instance.data.data)
                {
                    if (category.items.Find(x => x.id == _CharacterData.myItemObj[int.Parse(i)].ItemID) != null)
                    {
                        tempurl = category.items.Find(x => x.id == _CharacterData.myItemObj[int.Parse(i)].ItemID).assetLinkWindows;
                        if (string.IsNullOrEmpty(tempurl))
                        {
                            foreach (var categoryItem in category.items)
                            {
                                if (!string.IsNullOrEmpty(categoryItem.assetLinkWindows))
                                {
                                    tempurl = categoryItem.assetLinkWindows;
                                }

                            }
                        }
                        break;
                    }
                }

                // An item with no link found is logged as an error and left unbound.
                if (!string.IsNullOrEmpty(tempurl))
                {
                    print("Cloth URL is " + tempurl);
                    // A name already in ItemDatabase means the prefab is present, so there is no
                    // download: after a two-second wait the part is bound by name.
                    if (gameObject.GetComponent<ItemDatabase>().itemList.Any(x => x.ItemName == tempname))
                    {
                        NeedtoDownload = false;
                        NotNeedtoDownload = false;
                        ClothSlugName = tempname;
                    }
                    if (!NotNeedtoDownload)
                    {
                        yield return new WaitForSeconds(2);
                        JustBindCall(itemtype, ClothSlugName, i, CharacterIndex);
                    }
                    if (NeedtoDownload)
                    {
                        using (var uwr = UnityWebRequestAssetBundle.GetAssetBundle(tempurl))
                        {
                            bundle = null;
                            yield return uwr.SendWebRequest();
                            if (uwr.result != UnityWebRequest.Result.Success)
                            {
                                // A failure waits two seconds and starts a fresh download with the
                                // same arguments as a separate coroutine, three times at most, and
                                // this one ends without waiting for it.
                                if (retries < 3)
                                {
                                    yield return new WaitForSeconds(2);
                                    StartCoroutine(GetAssetBundle(androidURL, iosurl, itemtype, i, clothname, CharacterIndex, retries + 1));
                                }
                            }
                            else
                            {

                                if (bundle != null)
                                    bundle.Unload(false);
                                // Waits until Unity's caching system is ready before the bundle is
                                // read.
                                while (!Caching.ready)
                                    yield return null;

                                if (!string.IsNullOrEmpty(uwr.error))
                                {
                                    Debug.Log(uwr.error);
                                    yield return null;
                                }
                                // The bundle is registered only if the name is still absent from
                                // ItemDatabase after the download; otherwise the part is just
                                // bound.
                                if (gameObject.GetComponent<ItemDatabase>().itemList.All(x => x.ItemName != tempname))
                                {
                                    if (bundle != null)
                                        bundle.Unload(false);

                                    // GetContent reads from the request's handler, so it must come
                                    // before Dispose.
                                    bundle = DownloadHandlerAssetBundle.GetContent(uwr);
                                    uwr.Dispose();
                                    Debug.Log("Item type1 :" + itemtype);
                                    Debug.Log("Item type2 :" + tempname);
                                    Debug.Log("Item type3 :" + i);
                                    Debug.Log("Item type4 :" + CharacterIndex);
                                    // switchCaseCall reads the bundle field that was just set, so
                                    // nothing may replace that field before this call.
                                    switchCaseCall(itemtype, tempname, i, CharacterIndex);
                                }
                                else
                                {
                                    JustBindCall(itemtype, ClothSlugName, i, CharacterIndex);
                                }

                            }

                            uwr.Dispose();

                        }
                        yield return null;
                    }
                }
                else
                {
                    Debug.LogError("Null String");
                }
                break;

        }



    }

    

    #region Kinds of clothes
    /// <summary>
    /// Registers the part from bundle under clothName unless that name is already in ItemDatabase,
    /// then dresses it.
    /// </summary>
    void switchCaseCall(string name, string clothName, string otherid, int characterIndex)
    {

        // Reset on every call; it decides whether the bundle's prefab is added to ItemDatabase.
        ItemAlreadyExists = false;
        print(name + " My Category name is that");
        print(clothName + " My cloth name is that");


        {

            if (gameObject.GetComponent<ItemDatabase>().itemList.Any(m => m.ItemName == clothName))
            {
                Debug.Log("Cloth name:" + clothName);
                Debug.Log("bundle  name already exist");
                ItemAlreadyExists = true;
            }
            if (gameObject.GetComponent<ItemDatabase>().itemList.Any(m => m.ItemName == clothName))
            {
                Debug.Log("Cloth name:" + clothName);
                Debug.Log("bundle  name already exist");
                ItemAlreadyExists = true;
            }
            if (!ItemAlreadyExists)
            {
                if (bundle != null)
                {
                    Debug.Log("bundle name" + bundle.name);
                    // Loads the prefab whose asset name equals the bundle's own name. A bundle
                    // with no such asset gives null, which is still registered.
                    GameObject bundleAsset = bundle.LoadAsset<GameObject>(bundle.name);
                    // The new entry gets a random id from 0 to 999, since Random.Range with int
                    // arguments excludes the upper bound.
                    gameObject.GetComponent<ItemDatabase>().itemList.Add(new Item(UnityEngine.Random.Range(0, 1000), clothName, "", clothName, name, bundleAsset, "", "", ""));
                }
                // Unload(false) releases the bundle but keeps the loaded prefab, so the registered
                // item remains usable.
                if (bundle != null)
                    bundle.Unload(false);
            }
            // Costume errors are printed and swallowed, so the remaining items still load.
            try
            {
                gameObject.GetComponent<DefaultClothes>().ChangeCostume(clothName);
            }
            catch (Exception e)
            {
                print(e.Message);
            }
        }
    }
    /// <summary>
    /// Applies a part that is already available. Cloth types go through ChangeCostume by name, and
    /// texture types are read from the Opponent PNG cache. Exceptions are caught only for the cloth
    /// types, and types not listed here do nothing.
    /// </summary>
    private void JustBindCall(string Itemtype, string clothName, string playerid, int CharacterIndex)
    {
        print("name = " + name + "  clothName + " + clothName + " Character index" + CharacterIndex);
        switch (Itemtype)
        {
            case "Legs":
                try
                {
                    gameObject.GetComponent<DefaultClothes>().ChangeCostume(clothName);
                }
                catch (Exception e)
                {
                    print(e.Message);
                }
                break;
            case "Chest":
                try
                {
                    gameObject.GetComponent<DefaultClothes>().ChangeCostume(clothName);
                }
                catch (Exception e)
                {
                    print(e.Message);
                }
                break;
            case "Feet":
                try
                {
                    gameObject.GetComponent<DefaultClothes>().ChangeCostume(clothName);
                }
                catch (Exception e)
                {
                    print(e.Message);
                }
                break;
            case "Hair":
                try
                {
                    gameObject.GetComponent<DefaultClothes>().ChangeCostume(clothName);
                }
                catch (Exception e)
                {
                    print(e.Message);
                }
                break;
            case "Eyes":
                // Both eyeballs get the same image; each call reads the file again, producing two
                // separate Texture2D objects.
                gameObject.GetComponent<DefaultClothes>().myeyeball1.material.mainTexture = LoadTextuerfromFIle(clothName);
                gameObject.GetComponent<DefaultClothes>().myeyeball2.material.mainTexture = LoadTextuerfromFIle(clothName);
                break;
            case "Skin":
                gameObject.GetComponent<DefaultClothes>().MyHead.GetComponent<Renderer>().materials[0].mainTexture = LoadTextuerfromFIle(clothName);
                // Skin covers the head's first material plus every body part that has a Renderer;
                // parts without one are skipped.
                for (int i = 0; i < gameObject.GetComponent<CharcterBodyParts>().m_BodyParts.Count; i++)
                {
                    if (gameObject.GetComponent<CharcterBodyParts>().m_BodyParts[i].GetComponent<Renderer>())
                    {
                        gameObject.GetComponent<CharcterBodyParts>().m_BodyParts[i].GetComponent<Renderer>().material.mainTexture = LoadTextuerfromFIle(clothName);
                    }
                }

                break;
            case "Lip":
                Debug.LogError("lips");
                // The head's second material carries the lip texture.
                gameObject.GetComponent<DefaultClothes>().MyHead.GetComponent<Renderer>().materials[1].mainTexture = LoadTextuerfromFIle(clothName);
                break;

        }
    }
    #endregion
    /// <summary>
    /// Maps a name to Opponent/&lt;name&gt;.png under persistent data, or returns null when the
    /// resolved path leaves that folder. For example, "red" gives .../Opponent/red.png, while
    /// "../red" resolves one level up and gives null.
    /// </summary>
    private static string OpponentTexturePath(string name)
    {
        string baseDir = Path.GetFullPath(Path.Combine(Application.persistentDataPath, "Opponent"));
        string full = Path.GetFullPath(Path.Combine(baseDir, name + ".png"));
        if (!full.StartsWith(baseDir + Path.DirectorySeparatorChar, StringComparison.Ordinal))
            return null;
        return full;
    }

    public Texture2D LoadTextuerfromFIle(string name)
    {
        string filePath = OpponentTexturePath(name);
        // A rejected name returns null, and assigning that in JustBindCall leaves the material
        // with no texture.
        if (filePath == null)
            return null;
            byte[] fileData;
            // ReadAllBytes throws when the file is missing, which is why the texture branches bind
            // only once the PNG is on disk.
            fileData = File.ReadAllBytes(filePath);
            if (fileData != null)
            {
                // LoadImage replaces the 4x4 size with the PNG's own dimensions.
                Texture2D texture2d = new Texture2D(4, 4, TextureFormat.DXT5, false);
                texture2d.LoadImage(fileData);
                fileData = null;
                return texture2d;


            }
            return null;
       
    }


}
