/*
 * Dresses the character from the JSON record saved under persistentDataPath. Start or updatecloth
 * parse it into _CharacterData, and processIenum walks its items one at a time through
 * GetAssetBundle. Texture items (Lip, Skin, Eyes) are cached as PNG files and painted onto head,
 * eye and body renderers. Other items are looked up by ItemID in the online catalog, reused from
 * ItemDatabase or downloaded as asset bundles, then put on by name. Items run strictly in sequence
 * because bundle, ClothSlugName and the download flags are shared fields. ClothesLoadStatus then
 * polls each second until all seven parts match, and sets areAllCharacterItemsLoaded.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using UnityEngine.Networking;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;

public class GetCharacterFromWELRANIX : MonoBehaviour
{
    public static GetCharacterFromWELRANIX Instance;
    /// <summary>
    /// Holds the most recently downloaded bundle. GetAssetBundle fills it and switchCaseCall loads
    /// its asset and unloads it, so only one item's bundle can be handled at a time.
    /// </summary>
    public AssetBundle bundle;
    public AssetBundleRequest newRequest;
    /// <summary>
    /// Scratch flag rewritten on every switchCaseCall; it only carries that call's database check
    /// to the branch below it.
    /// </summary>
    bool ItemAlreadyExists;
    Animator animation;
    string Path;
    /// <summary>
    /// Holds the parsed saved record. Start and updatecloth replace it with an empty instance
    /// first, even when they then return early. Items are later addressed by the index text passed
    /// through GetAssetBundle, so the list must not change while processIenum runs.
    /// </summary>
    public SavingCharacterDataClass _CharacterData;
    /// <summary>
    /// Only ever set to true, by ClothesLoadStatus; while it is true the polling loop there does
    /// not run.
    /// </summary>
    public bool areAllCharacterItemsLoaded = false;

    void Awake()
    {
    }
    /// <summary>
    /// Reloads only when the saved JSON differs from the copy in
    /// PhotonNetworkManager.Instance.characterCloths, or when that copy is empty. It then stores
    /// the new text, parses it and passes the four clothing slots to AddOrRemoveClothes with the
    /// same default names ClothesLoadStatus accepts for empty items. Then it restarts the whole
    /// load. When the copy matches, nothing is reloaded and _CharacterData stays the fresh empty
    /// instance.
    /// </summary>
    public void updatecloth()
    {
        _CharacterData = new SavingCharacterDataClass();

        // GetJsonFolderData rereads the file on every call. A null or empty result stops the
        // method after logging.
        if (string.IsNullOrEmpty(GetJsonFolderData()))
        {
            Debug.LogError("NULL");
            return;
        }
        if (!string.IsNullOrEmpty(PhotonNetworkManager.Instance.characterCloths))
        {
            if (PhotonNetworkManager.Instance.characterCloths != GetJsonFolderData())
            {
                PhotonNetworkManager.Instance.characterCloths = GetJsonFolderData();

                _CharacterData = JsonUtility.FromJson<SavingCharacterDataClass>(GetJsonFolderData());
                GetComponent<DefaultClothes>().AddOrRemoveClothes("naked_legs", "Legs", "MDpant", 0);
                GetComponent<DefaultClothes>().AddOrRemoveClothes("naked_chest", "Chest", "MDshirt", 1);
                GetComponent<DefaultClothes>().AddOrRemoveClothes("naked_slug", "Feet", "MDshoes", 7);
                GetComponent<DefaultClothes>().AddOrRemoveClothes("bald_head", "Hair", "MDhairs", 2);
                // processIenum runs as a separate coroutine, so a second call before it ends would
                // start another run over the same shared fields.
                StartCoroutine(processIenum());
            }
        }
        else
        {
            PhotonNetworkManager.Instance.characterCloths = GetJsonFolderData();

            _CharacterData = JsonUtility.FromJson<SavingCharacterDataClass>(GetJsonFolderData());
            GetComponent<DefaultClothes>().AddOrRemoveClothes("naked_legs", "Legs", "MDpant", 0);
            GetComponent<DefaultClothes>().AddOrRemoveClothes("naked_chest", "Chest", "MDshirt", 1);
            GetComponent<DefaultClothes>().AddOrRemoveClothes("naked_slug", "Feet", "MDshoes", 7);
            GetComponent<DefaultClothes>().AddOrRemoveClothes("bald_head", "Hair", "MDhairs", 2);
            StartCoroutine(processIenum());
        }
    }
    /// <summary>
    /// First load: the same as updatecloth's reload path, but it does not compare against the
    /// stored copy and does not pass the clothing slots to AddOrRemoveClothes. It also caches the
    /// Animator.
    /// </summary>
    void Start()
    {

        _CharacterData = new SavingCharacterDataClass();

        if (string.IsNullOrEmpty(GetJsonFolderData()))
        {
            Debug.LogError("NULL");
            return;
        }
        PhotonNetworkManager.Instance.characterCloths = GetJsonFolderData();

        _CharacterData = JsonUtility.FromJson<SavingCharacterDataClass>(GetJsonFolderData());
        animation = GetComponent<Animator>();
        StartCoroutine(processIenum());
    }
    /// <summary>
    /// Fetches the Animator on every call instead of using Start's cached one, so it still works
    /// when Start returned before assigning it.
    /// </summary>
    public void SetTrigger(string trigger)
    {
        animation = GetComponent<Animator>();

        animation.SetTrigger(trigger);
    }
    /// <summary>
    /// Waits 2.5 seconds, then loads each saved item in list order and waits for each
    /// GetAssetBundle run to finish before starting the next. The loop index travels as text and is
    /// parsed back to find the item's ItemID; characterIndex is always 0 here.
    /// </summary>
    public IEnumerator processIenum()
    {
        yield return new WaitForSeconds(2.5f);
        for (int i = 0; i < _CharacterData.myItemObj.Count; i++)
        {
            Debug.Log("Character Data:" + _CharacterData?.ToString());
            Debug.Log("Character Data123:" + _CharacterData.myItemObj?.ToString());
            Debug.Log("Character Data456:" + _CharacterData.myItemObj.Count.ToString());
            // Cleared for each item so a name reused from ItemDatabase by an earlier item is not
            // bound to this one.
            ClothSlugName = "";
            yield return StartCoroutine(processIenum(_CharacterData.myItemObj[i].ItemLinkAndroid, _CharacterData.myItemObj[i].ItemLinkIOS, _CharacterData.myItemObj[i].ItemType, i.ToString(), _CharacterData.myItemObj[i].ItemName, 0));
        }
        // After another half second, the saved properties are applied from the same JSON text, and
        // the status check is started without waiting for it.
        yield return new WaitForSeconds(0.5f);
        GetComponent<DefaultClothes>().ApplySavedProperties(GetJsonFolderData());
              
        StartCoroutine(ClothesLoadStatus(_CharacterData));
    }

    /// <summary>
    /// Polls once a second until all seven parts (Legs, Chest, Feet, Hair, Eyes, Skin, Lip) are
    /// confirmed. A flag can only be set by an item of that type, so a saved list that lacks any of
    /// the seven types keeps this loop running. The loop bound comes from the field _CharacterData
    /// while items are read from the parameter; processIenum passes the field, so both are the same
    /// list.
    /// </summary>
    public IEnumerator ClothesLoadStatus(SavingCharacterDataClass CharacterData)
    {
        
        Equipment equipment = this.gameObject.GetComponent<Equipment>();
        // Counts matches across every pass, so the same item adds to it again each second until
        // the loop ends.
        int itemsLoaded = 0;
        print("ClothesLoadStatusCo called!");
        
        // These flags only ever turn true and live for the whole coroutine, so a part confirmed in
        // one pass stays confirmed.
        bool isPantsLoaded = false;
        bool isShirtLoaded = false;
        bool areShoesLoaded = false;
        bool isHairLoaded = false;
        bool eyes = false;
        bool skin = false;
        bool lips = false;

        while (!areAllCharacterItemsLoaded)
        {
            for (int i = 0; i < _CharacterData.myItemObj.Count; i++)
            {
                // A clothing part counts as loaded when the worn object's name equals the item
                // name, or when the item name is empty and the default is worn. For example,
                // ItemName "" with wornLegs named MDpant sets isPantsLoaded without adding to
                // itemsLoaded.
                if (CharacterData.myItemObj[i].ItemType == "Legs")
                {
                    // The worn item's name is read before the && is evaluated, so
                    // equipment.wornLegs must be non-null here. The same holds for chest, boots
                    // and hair below.
                    if (CharacterData.myItemObj[i].ItemName == equipment.wornLegs.name && !string.IsNullOrEmpty(CharacterData.myItemObj[i].ItemName))
                    {
                        print(CharacterData.myItemObj[i].ItemType + "LOADED! -sam");
                        itemsLoaded++;
                        isPantsLoaded = true;
                    }
                    if (string.IsNullOrEmpty(CharacterData.myItemObj[i].ItemName) && equipment.wornLegs.name == "MDpant")
                    {
                        isPantsLoaded = true;
                    }
                }
                if (CharacterData.myItemObj[i].ItemType == "Chest")
                {
                    if (CharacterData.myItemObj[i].ItemName == equipment.wornChest.name && !string.IsNullOrEmpty(CharacterData.myItemObj[i].ItemName))
                    {
                        print(CharacterData.myItemObj[i].ItemType + "LOADED! -sam");
                        itemsLoaded++;
                        isShirtLoaded = true;
                    }
                    if (string.IsNullOrEmpty(CharacterData.myItemObj[i].ItemName) && equipment.wornChest.name == "MDshirt")
                    {
                        isShirtLoaded = true;
                    }
                }
                if (CharacterData.myItemObj[i].ItemType == "Feet")
                {
                    if (CharacterData.myItemObj[i].ItemName == equipment.wornBoots.name && !string.IsNullOrEmpty(CharacterData.myItemObj[i].ItemName))
                    {
                        print(CharacterData.myItemObj[i].ItemType + "LOADED! -sam");
                        itemsLoaded++;
                        areShoesLoaded = true;
                    }
                    if (string.IsNullOrEmpty(CharacterData.myItemObj[i].ItemName) && equipment.wornBoots.name == "MDshoes")
                    {
                        areShoesLoaded = true;
                    }
                }
                if (CharacterData.myItemObj[i].ItemType == "Hair")
                {
                    if (CharacterData.myItemObj[i].ItemName == equipment.wornHair.name && !string.IsNullOrEmpty(CharacterData.myItemObj[i].ItemName))
                    {
                        print(CharacterData.myItemObj[i].ItemType + "LOADED! -sam");
                        itemsLoaded++;
                        isHairLoaded = true;
                    }
                    if (string.IsNullOrEmpty(CharacterData.myItemObj[i].ItemName) && equipment.wornHair.name == "MDhairs")
                    {
                        isHairLoaded = true;
                    }
                }
                // For Eyes, Skin and Lip the test is an OR: any non-empty name passes, and an
                // empty name passes in the next check, so the flag is set as soon as an item of
                // the type exists. The texture name is still read first, so the eyeball material
                // and its texture must be non-null.
                if (CharacterData.myItemObj[i].ItemType == "Eyes")
                {
                    if (CharacterData.myItemObj[i].ItemName == gameObject.GetComponent<DefaultClothes>().myeyeball1.material.mainTexture.name || !string.IsNullOrEmpty(CharacterData.myItemObj[i].ItemName))
                    {
                        print(CharacterData.myItemObj[i].ItemType + "LOADED! -sam");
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
                    // Skin is compared against head material slot 0 and Lip against slot 1, the
                    // same slots JustBindCall writes.
                    if (CharacterData.myItemObj[i].ItemName == gameObject.GetComponent<DefaultClothes>().MyHead.GetComponent<Renderer>().materials[0].mainTexture.name || !string.IsNullOrEmpty(CharacterData.myItemObj[i].ItemName))
                    {
                        print(CharacterData.myItemObj[i].ItemType + "LOADED! -sam");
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
                    if (CharacterData.myItemObj[i].ItemName == gameObject.GetComponent<DefaultClothes>().MyHead.GetComponent<Renderer>().materials[1].mainTexture.name || !string.IsNullOrEmpty(CharacterData.myItemObj[i].ItemName))
                    {
                        print(CharacterData.myItemObj[i].ItemType + "LOADED! -sam");
                        itemsLoaded++;
                        lips = true;
                    }
                    if (string.IsNullOrEmpty(CharacterData.myItemObj[i].ItemName))
                    {
                        lips = true;
                    }
                }
                // Checked after each item rather than once per pass, so completion can be reached
                // partway through a pass; the rest of that pass is still examined.
                if (areShoesLoaded && isHairLoaded && isPantsLoaded && isShirtLoaded && eyes && skin && lips)
                {
                    areAllCharacterItemsLoaded = true;
                    // The screenshot is taken only when a UserRegisterationManager instance
                    // exists.
                    if (UserRegisterationManager.instance)
                    {
                        GetComponent<DefaultClothes>().screenshotHandler.takeScreenshot();
                    }
                }
            }
            // Pause between passes, which gives the equipment time to reflect the costume changes
            // before names are compared again.
            yield return new WaitForSeconds(1);
        }
    }
    /// <summary>
    /// Logs both links and waits for GetAssetBundle, so the caller's yield covers the whole
    /// download and bind.
    /// </summary>
    public IEnumerator processIenum(string androidUrl, string IOSurl, string itemtype, string j, string clothname, int characterIndex)
    {

        Debug.Log("Android Url:" + androidUrl);
        Debug.Log("IOS Url :" + IOSurl);

        yield return StartCoroutine(GetAssetBundle(androidUrl, IOSurl, itemtype, j, clothname, characterIndex));
    }



    /// <summary>
    /// Returns the saved record's text, or Default when the file is missing. Callers stop when the
    /// result is null or empty.
    /// </summary>
    public string GetJsonFolderData()
    {
        if (File.Exists(Application.persistentDataPath + "/" + "SavingCharacterDataClass" + ".json"))
        {
            return File.ReadAllText(Application.persistentDataPath + "/" + "SavingCharacterDataClass" + ".json");
        }
        return Default;
    }


    /// <summary>
    /// Holds the item name when it is already in ItemDatabase, and is the name the reuse path
    /// binds; processIenum clears it for each item.
    /// </summary>
    string ClothSlugName = "";
    /// <summary>
    /// NeedtoDownload and NotNeedtoDownload (declared further down) are both reset to true on each
    /// call and cleared together when the item is already in ItemDatabase. The first gates the
    /// download, and the inverse of the second gates the reuse path.
    /// </summary>
    bool NeedtoDownload = true;
    string Default = "";
    /// <summary>
    /// Resolves one saved item and applies it. Texture types return from inside the switch; every
    /// other type, including unrecognised ones, goes on to the catalog lookup. i is the item's list
    /// index as text, and CharacterIndex is passed on unchanged.
    /// </summary>
    public IEnumerator GetAssetBundle(string androidURL, string iosurl, string itemtype, string i, string clothname, int CharacterIndex)
    {

        string tempname = clothname;



        NeedtoDownload = true;
        NotNeedtoDownload = true;
        // Texture items use only iosurl; androidURL is not read on this path.
        switch (itemtype)
        {
            case "Lip":
                // An empty link or an empty name ends the item silently and leaves the part as it
                // is; ClothesLoadStatus counts such items as loaded either way.
                if (string.IsNullOrEmpty(iosurl))
                    yield break;
                if (string.IsNullOrEmpty(tempname))
                {
                    yield break;
                }
                Debug.Log("Texture URL Print " + iosurl);


                // Files are cached by item name only. With name red the path is
                // persistentDataPath/player/red.png, and an existing file is bound without any
                // request, even if the link has changed.
                if (File.Exists(Application.persistentDataPath + "/player/" + tempname + ".png"))
                {
                    JustBindCall(itemtype, tempname, i, CharacterIndex);
                    yield break;
                }
                
                using (UnityWebRequest uwr = UnityWebRequestTexture.GetTexture(iosurl))
                {
                    yield return uwr.SendWebRequest();

                    // Any failed request skips binding, and then the part keeps its current
                    // texture. On success the PNG is written only if no file is there yet, and it
                    // is bound in either case.
                    if (uwr.result != UnityWebRequest.Result.Success)
                        Debug.Log(uwr.error);
                    else
                    {
                        // The downloaded texture is re-encoded to PNG so LoadTextuerfromFIle can
                        // read it back through LoadImage.
                        byte[] textureBytes = ((DownloadHandlerTexture)uwr.downloadHandler).texture.EncodeToPNG();

                        string savefilePath = Application.persistentDataPath + "/player/" + tempname + ".png";
                        // The player folder is created on first use; WriteAllBytes throws when the
                        // target directory does not exist.
                        if (!Directory.Exists(Application.persistentDataPath + "/player/"))
                        {
                            System.IO.Directory.CreateDirectory(Application.persistentDataPath + "/player/");
                        }
                        
                        if (!File.Exists(savefilePath))
                        {

                            File.WriteAllBytes(savefilePath, textureBytes);

                        }
                        
                        uwr.Dispose();
                        JustBindCall(itemtype, tempname, i, CharacterIndex);
                    }
                    uwr.Dispose();
                }
                yield break;
            // Same flow as Lip; only the renderers JustBindCall writes to differ.
            case "Skin":
                if (string.IsNullOrEmpty(iosurl))
                    yield break;
                if (string.IsNullOrEmpty(tempname))
                {
                    yield break;
                }
                Debug.Log("Texture URL Print " + iosurl);


                if (File.Exists(Application.persistentDataPath + "/player/" + tempname + ".png"))
                {
                    JustBindCall(itemtype, tempname, i, CharacterIndex);
                    yield break;
                }


                using (UnityWebRequest uwr = UnityWebRequestTexture.GetTexture(iosurl))
                {
                    yield return uwr.SendWebRequest();

                    if (uwr.result != UnityWebRequest.Result.Success)
                        Debug.Log(uwr.error);
                    else
                    {
                        byte[] textureBytesSkin = ((DownloadHandlerTexture)uwr.downloadHandler).texture.EncodeToPNG();

                        string savefilePathSkin = Application.persistentDataPath + "/player/" + tempname + ".png";
                        if (!Directory.Exists(Application.persistentDataPath + "/player/"))
                        {
                            System.IO.Directory.CreateDirectory(Application.persistentDataPath + "/player/");
                        }

                        if (!File.Exists(savefilePathSkin))
                        {

                            File.WriteAllBytes(savefilePathSkin, textureBytesSkin);

                        }

                        uwr.Dispose();
                        JustBindCall(itemtype, tempname, i, CharacterIndex);
                    }
                    uwr.Dispose();
                }
                yield break;
            // Same flow as Lip and Skin; JustBindCall puts the result on both eyeballs.
            case "Eyes":
                if (string.IsNullOrEmpty(iosurl))
                    yield break;
                if (string.IsNullOrEmpty(tempname))
                {
                    yield break;
                }
                Debug.Log("Texture URL Print " + iosurl);


                if (File.Exists(Application.persistentDataPath + "/player/" + tempname + ".png"))
                {
                    JustBindCall(itemtype, tempname, i, CharacterIndex);
                    yield break;
                }

                using (UnityWebRequest uwr = UnityWebRequestTexture.GetTexture(iosurl))
                {
                    yield return uwr.SendWebRequest();

                    if (uwr.result != UnityWebRequest.Result.Success)
                        Debug.Log(uwr.error);
                    else
                    {
                        byte[] textureBytesEyes = ((DownloadHandlerTexture)uwr.downloadHandler).texture.EncodeToPNG();

                        string savefilePathEyes = Application.persistentDataPath + "/player/" + tempname + ".png";
                        if (!Directory.Exists(Application.persistentDataPath + "/player/"))
                        {
                            System.IO.Directory.CreateDirectory(Application.persistentDataPath + "/player/");
                        }

                        if (!File.Exists(savefilePathEyes))
                        {

                            File.WriteAllBytes(savefilePathEyes, textureBytesEyes);

                        }
                        uwr.Dispose();
                        JustBindCall(itemtype, tempname, i, CharacterIndex);
                    }
                    uwr.Dispose();
                }
                yield break;
        }

        // The clothing link comes from the online catalog, not from the saved record. The first
        // category holding an item whose id equals this entry's ItemID supplies its
        // assetLinkWindows, and no platform check is made here.
        string tempurl = "";
        foreach (var category in OnlineMultiplayerManager.Instance.data.data)
        {


            // i must be the numeric index text produced by processIenum, or int.Parse throws.
            if (category.items.Find(x => x.id == _CharacterData.myItemObj[int.Parse(i)].ItemID) != null)
            {
                tempurl = category.items.Find(x => x.id == _CharacterData.myItemObj[int.Parse(i)].ItemID).assetLinkWindows;
                break;
            }
        }


        // If no category lists the ItemID, or its Windows link is empty, only an error is logged
        // and the part stays as it was.
        if (!string.IsNullOrEmpty(tempurl))
        {
            print("Cloth URL is " + tempurl);

            // An item already in ItemDatabase is not downloaded again. Both flags go false, so the
            // reuse branch runs and the download branch is skipped.
            if (this.gameObject.GetComponent<ItemDatabase>().itemList.Any(x => x.ItemName == tempname))
            {
                NeedtoDownload = false;
                NotNeedtoDownload = false;
                ClothSlugName = tempname;

            }

            if (!NotNeedtoDownload)
            {
                // Because processIenum awaits this coroutine, this two-second wait also holds back
                // every later item.
                yield return new WaitForSeconds(2f);
                JustBindCall(itemtype, ClothSlugName, i, CharacterIndex);


            }

            if (NeedtoDownload)
            {

                using (UnityWebRequest uwr = UnityWebRequestAssetBundle.GetAssetBundle(tempurl))
                {
                    bundle = null;


                    yield return uwr.SendWebRequest();

                    if (uwr.isNetworkError)
                        Debug.Log(uwr.error);
                    else
                    {
                        if (bundle != null)
                        {
                            bundle.Unload(false);
                        }

                        // Waits for Unity's cache system to be ready before the bundle content is
                        // extracted.
                        while (!Caching.ready)
                        {
                            yield return null;
                        }


                        // An HTTP failure is not a network error, so it reaches this point; a
                        // non-empty error ends the item without binding.
                        if (!string.IsNullOrEmpty(uwr.error))
                        {
                            Debug.Log(uwr.error);
                            yield break;
                        }

                        // The database is checked again after the download. Only a name that is
                        // still absent leads to extracting the bundle and adding the item through
                        // switchCaseCall.
                        if (this.gameObject.GetComponent<ItemDatabase>().itemList.All(x => x.ItemName != tempname))
                        {
                            

                            if (bundle != null)
                            {
                                bundle.Unload(false);
                            }

                            // The field must be set before switchCaseCall, which reads the field
                            // and not a parameter.
                            bundle = DownloadHandlerAssetBundle.GetContent(uwr);

                            uwr.Dispose();

                            switchCaseCall(itemtype, tempname, i, CharacterIndex);

                        }
                        else
                        {
                            //for already created items update that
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

    }





    /// <summary>
    /// Adds the bundle's asset to the ItemDatabase under clothName, then puts it on. The asset is
    /// loaded by the bundle's own name. An item already in the database is only put on.
    /// </summary>
    private void switchCaseCall(string name, string clothName, string otherid, int characterIndex)
    {

        ItemAlreadyExists = false;
        {
            if (this.gameObject.GetComponent<ItemDatabase>().itemList.Any(m => m.ItemName == clothName))
            {
                ItemAlreadyExists = true;
            }
            if (!ItemAlreadyExists)
            {
                print("bundle name" + bundle.name);
                // The asset is looked up under the bundle's own name, so each bundle must contain
                // a GameObject with that name.
                GameObject bundleAsset = bundle.LoadAsset<GameObject>(bundle.name);
                // Random.Range with int arguments excludes the upper bound, so the id falls in 0
                // to 999. clothName is passed in two positions and the item type in another.
                this.gameObject.GetComponent<ItemDatabase>().itemList.Add(new Item(Random.Range(0, 1000), clothName, "", clothName, name, bundleAsset, "", "", ""));
                if (bundle != null)
                {
                    // Unload(false) frees the bundle but keeps the prefab already loaded from it,
                    // so the stored entry stays usable.
                    bundle.Unload(false);
                }
            }


            // A failing ChangeCostume is printed and swallowed, so the item sequence in
            // processIenum continues.
            try
            {
                this.gameObject.GetComponent<DefaultClothes>().ChangeCostume(clothName);
            }
            catch (System.Exception e)
            {
                print(e.Message);
            }

        }

    }

    bool NotNeedtoDownload = true;

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Puts an item on once its asset or cached texture is present. Clothing types change costume
    /// by name and print any error; texture types read the cached PNG and assign it. Any other type
    /// does nothing, and CharacterIndex is only printed.
    /// </summary>
    void JustBindCall(string Itemtype, string clothName, string playerid, int CharacterIndex)
    {
        // name here is the GameObject's name, not the cloth name.
        print("name = " + name +  "  clothName + "+clothName + " Character index"+CharacterIndex);
            switch (Itemtype)
         {
            case "Legs":
                try
                {
                    this.gameObject.GetComponent<DefaultClothes>().ChangeCostume(clothName);
                }
                catch (System.Exception e)
                {
                    print(e.Message);
                }

                break;
            case "Chest":
                try
                {
                    this.gameObject.GetComponent<DefaultClothes>().ChangeCostume(clothName);
                }
                catch (System.Exception e)
                {
                    print(e.Message);
                }
                break;
            case "Feet":
                try
                {
                    this.gameObject.GetComponent<DefaultClothes>().ChangeCostume(clothName);
                }
                catch (System.Exception e)
                {
                    print(e.Message);
                }
                break;
            case "Hair":
                try
                {
                    this.gameObject.GetComponent<DefaultClothes>().ChangeCostume(clothName);
                }
                catch (System.Exception e)
                {
                    print(e.Message);
                }
                break;
            case "Eyes":
                // Each eyeball gets its own texture, because every call reads and decodes the PNG
                // again.
                this.gameObject.GetComponent<DefaultClothes>().myeyeball1.material.mainTexture = LoadTextuerfromFIle(clothName);
                this.gameObject.GetComponent<DefaultClothes>().myeyeball2.material.mainTexture = LoadTextuerfromFIle(clothName);
                break;
            case "Skin":
                // Skin goes to head material slot 0 and to every body part that has a Renderer;
                // parts without one are skipped. The file is decoded again for each part.
                this.gameObject.GetComponent<DefaultClothes>().MyHead.GetComponent<Renderer>().materials[0].mainTexture = LoadTextuerfromFIle(clothName);
                for (int i = 0; i < this.gameObject.GetComponent<CharcterBodyParts>().m_BodyParts.Count; i++)
                {
                    if (this.gameObject.GetComponent<CharcterBodyParts>().m_BodyParts[i].GetComponent<Renderer>())
                        this.gameObject.GetComponent<CharcterBodyParts>().m_BodyParts[i].GetComponent<Renderer>().material.mainTexture = LoadTextuerfromFIle(clothName);
                }
                break;
            case "Lip":
                Debug.LogError("lips");
                // Lip shares the head renderer with Skin but writes material slot 1, so the head
                // needs at least two materials.
                this.gameObject.GetComponent<DefaultClothes>().MyHead.GetComponent<Renderer>().materials[1].mainTexture = LoadTextuerfromFIle(clothName);
                break;
        }
    }

    /// <summary>
    /// Reads persistentDataPath/player/&lt;name&gt;.png and returns a compressed texture.
    /// ReadAllBytes throws when the file is absent, and callers reach this only after finding or
    /// writing the file.
    /// </summary>
    public Texture2D LoadTextuerfromFIle(string name)
    {
        string filePath = Application.persistentDataPath + "/player/" + name + ".png";
        byte[] fileData;

        fileData = System.IO.File.ReadAllBytes(filePath);

        if (fileData == null)
        {
            return null;
        }
        // LoadImage resizes the texture to the PNG's own size and format, so the 4×4 DXT5
        // arguments do not limit the result. Compress(true) then compresses it at high quality.
        Texture2D tex = new Texture2D(4, 4, TextureFormat.DXT5, false);
        ImageConversion.LoadImage(tex, fileData);
        tex.Compress(true);

        return tex;
    }


}

/// <summary>
/// Serializable so JsonUtility can fill it from JSON whose keys match these field names: an id, one
/// asset link per platform and an icon link.
/// </summary>
[System.Serializable]
public class Item_wimMac
{
    public int id;
    public string assetLinkAndroid;
    public string assetLinkIos;
    public string assetLinkMac;
    public string assetLinkWindows;
    public string iconLink;
}
