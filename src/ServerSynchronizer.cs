/*
 * Wraps NCMB user calls (login, logout, signup mail, password reset, account deletion) and the
 * data-store record that holds the player's cloud save. Each async method reports through a bool
 * callback invoked from the NCMB completion handler, with errors logged and turned into false.
 * Save copies SaveManager values into one NCMBObject whose ACL denies public read and write, and
 * PullFromServer fetches the newest such record and writes every field back into SaveManager.
 * cacheServerSaveData is the shared state: Save and the fetch fill it, and Save reuses it so later
 * saves write to the same object. Login, a successful logout and a failed or empty fetch reset it
 * to null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;
using UnityEngine;
using NCMB;

public class ServerSynchronizer {
    /// <summary>
    /// success is false whenever the NCMB call reported an exception.
    /// </summary>
    public delegate void ServerSynchronizeCallback(bool success);
    /// <summary>
    /// has is only meaningful when success is true; on an error both are false.
    /// </summary>
    public delegate void ServerSynchronizeHasCallback(bool has, bool success);

    /// <summary>
    /// Data-store class name used by Save, the fetch query and the count query alike.
    /// </summary>
    private static readonly string CLASS_NAME_SERVER_SAVE_KOHANE2_PERSONAL_SAVE = "Kohane2PersonalSave";
    /// <summary>
    /// Field keys of the save record; PullFromServer reads by the same keys, so renaming one leaves
    /// records already saved under the old key unread.
    /// </summary>
    private static readonly string KEY_SERVER_SAVE_KOHANE2_PERSONAL_SAVE_COIN = "coin";
    private static readonly string KEY_SERVER_SAVE_KOHANE2_PERSONAL_SAVE_COSTUME = "costume";
    private static readonly string KEY_SERVER_SAVE_KOHANE2_PERSONAL_SAVE_CURRENT_COSTUME = "currentCostume";
    private static readonly string KEY_SERVER_SAVE_KOHANE2_PERSONAL_SAVE_TREASURE = "treasure";
    private static readonly string KEY_SERVER_SAVE_KOHANE2_PERSONAL_SAVE_ITEM_UPPER_T_DRINK = "itemUpperTDrink";
    private static readonly string KEY_SERVER_SAVE_KOHANE2_PERSONAL_SAVE_ITEM_HOPUP_TIMER = "itemHopupTimer";
    private static readonly string KEY_SERVER_SAVE_KOHANE2_PERSONAL_SAVE_ITEM_DOLL = "itemDoll";
    private static readonly string KEY_SERVER_SAVE_KOHANE2_PERSONAL_SAVE_ITEM_COIN_WORLD = "itemCoinWorld";
    private static readonly string KEY_SERVER_SAVE_KOHANE2_PERSONAL_SAVE_HIGH_SCORE = "highScore";

    /// <summary>
    /// Last record saved or fetched; Save updates this object instead of creating a new one while
    /// it is set.
    /// </summary>
    private static NCMBObject cacheServerSaveData;

    public static void Login(string emailAddress, string password, ServerSynchronizeCallback callback) {
        // Cleared before logging in so a record belonging to the previous account is not reused by
        // the next Save.
        cacheServerSaveData =  null;
        NCMBUser.LogInWithMailAddressAsync(emailAddress, password, (NCMBException e) => {
            if (e != null) {
                Debug.Log("login misstake!: " + e.ErrorMessage + ", " + e.ErrorCode);
                callback(false);
            } else {
                Debug.Log("login success!");
                callback(true);
            }
        });
    }

    /// <summary>
    /// The catch covers an NCMBException thrown synchronously by LogOutAsync itself rather than
    /// reported through the handler.
    /// </summary>
    public static void Logout(ServerSynchronizeCallback callback) {
        try {
            NCMBUser.LogOutAsync((NCMBException e) => {
                if (e != null) {
                    Debug.Log("logout misstake!: " + e.ErrorMessage + ", " + e.ErrorCode);
                    callback(false);
                } else {
                    Debug.Log("logout success!");
                    callback(true);
                    // The cache is cleared after the callback runs, so code inside the callback
                    // still sees the old record.
                    cacheServerSaveData = null;
                }
            });
        } catch (NCMBException e) {
            Debug.Log("error: " + e.ErrorMessage + ", " + e.ErrorCode);
            callback(false);
        }
    }

    /// <summary>
    /// Requests an authentication mail for the address; no password is involved here.
    /// </summary>
    public static void Signup(string emailAddress, ServerSynchronizeCallback callback) {
        NCMBUser.RequestAuthenticationMailAsync(emailAddress, (NCMBException e) => {
            if (e != null) {
                Debug.Log("signup misstake!: " + e.ErrorMessage + ", " + e.ErrorCode);
                callback(false);
            } else {
                Debug.Log("signup success!");
                callback(true);
            }
        });
    }

    public static void ResetPassword(string emailAddress, ServerSynchronizeCallback callback) {
        NCMBUser.RequestPasswordResetAsync(emailAddress, (NCMBException e) => {
            if (e != null) {
                Debug.Log("password reset: " + e.ErrorMessage + ", " + e.ErrorCode);
                callback(false);
            } else {
                Debug.Log("password reset");
                callback(true);
            }
        });
    }

    /// <summary>
    /// Login state is read straight from NCMBUser.CurrentUser; nothing is cached here.
    /// </summary>
    public static bool IsLogin() {
        return NCMBUser.CurrentUser != null;
    }

    /// <summary>
    /// Returns an empty string when nobody is logged in.
    /// </summary>
    public static string GetCurrentUserName() {
        NCMBUser currentUser = NCMBUser.CurrentUser;
        string userName = string.Empty;
        if (currentUser != null) {
            userName = currentUser.UserName;
        }
        return userName;
    }

    /// <summary>
    /// Uploads with a callback that ignores the result.
    /// </summary>
    public static void Save() {
        ServerSynchronizeCallback nullCallback = _ => { };
        Save(nullCallback);
    }

    public static void Save(ServerSynchronizeCallback callback) {
        // When not logged in, returns without invoking the callback, so a caller waiting on it
        // gets no call.
        if (!IsLogin()) {
            return;
        }

        // アクセス権の設定
        NCMBACL acl = new NCMBACL(NCMBUser.CurrentUser.ObjectId);
        // 全ユーザによるデータの読み込みを拒否する
        acl.PublicReadAccess = false;
        // 全ユーザによるデータの更新／削除を拒否する
        acl.PublicWriteAccess = false;

        // Reusing the cached object makes this save write to the record already saved or fetched;
        // otherwise a new record object is created.
        NCMBObject serverSave = null;
        if (cacheServerSaveData != null) {
            serverSave = cacheServerSaveData;
        } else {
            serverSave = new NCMBObject(CLASS_NAME_SERVER_SAVE_KOHANE2_PERSONAL_SAVE);
        }
        // The owner-only ACL is reassigned on every save, including to a reused cached object.
        serverSave.ACL = acl;

        // 26 costume-owned flags, index i from loadGetCostume(i); PullFromServer casts each
        // element to bool.
        ArrayList costumeArray = new ArrayList();
        for (int i = 0; i < 26; i++) {
            costumeArray.Add(SaveManager.loadGetCostume(i));
        }
        serverSave[KEY_SERVER_SAVE_KOHANE2_PERSONAL_SAVE_COSTUME] = costumeArray;
        serverSave[KEY_SERVER_SAVE_KOHANE2_PERSONAL_SAVE_CURRENT_COSTUME] = (int)SaveManager.loadCurrentCostume();

        // 31 entries of 3 item-kind flags each; PullFromServer indexes exactly this 31 by 3 shape.
        ArrayList treasureArray = new ArrayList();
        for (int i = 0; i < 31; i++) {
            ArrayList itemKindArray = new ArrayList();
            for (int j = 0; j < 3; j++) {
                itemKindArray.Add(SaveManager.loadGetItemKind(i, j));
            }
            treasureArray.Add(itemKindArray);
        }
        serverSave[KEY_SERVER_SAVE_KOHANE2_PERSONAL_SAVE_TREASURE] = treasureArray;

        // Item counts are stored as plain numbers; PullFromServer rebuilds them by repeating each
        // save call that many times.
        serverSave[KEY_SERVER_SAVE_KOHANE2_PERSONAL_SAVE_COIN] = SaveManager.loadCoinCount();
        serverSave[KEY_SERVER_SAVE_KOHANE2_PERSONAL_SAVE_ITEM_UPPER_T_DRINK] = SaveManager.loadUpTDrink();
        serverSave[KEY_SERVER_SAVE_KOHANE2_PERSONAL_SAVE_ITEM_HOPUP_TIMER] = SaveManager.loadHopupTimer();
        serverSave[KEY_SERVER_SAVE_KOHANE2_PERSONAL_SAVE_ITEM_DOLL] = SaveManager.loadStand();
        serverSave[KEY_SERVER_SAVE_KOHANE2_PERSONAL_SAVE_ITEM_COIN_WORLD] = SaveManager.loadCoinWorld();

        // Indices 0 to 30 inclusive, 31 entries, each the JSON string of a record's save
        // dictionary.
        ArrayList highScoreArray = new ArrayList();
        for (int i = 0; i <= 30; i++) {
            StagePlayRecord record = SaveManager.loadStageRecord(i);
            highScoreArray.Add(Json.Serialize(record.toSaveDataDictionary()));
        }
        serverSave[KEY_SERVER_SAVE_KOHANE2_PERSONAL_SAVE_HIGH_SCORE] = highScoreArray;

        // データストアへの登録
        serverSave.SaveAsync((NCMBException e) => {
            if (e != null) {
                Debug.Log("server save misstake!: " + e.ErrorMessage + ", " + e.ErrorCode);
                callback(false);
            } else {
                // The cache is updated only after the server accepted the object.
                cacheServerSaveData = serverSave;
                callback(true);
            }
        });
    }

    /// <summary>
    /// Queries the newest record of the class by updateDate, limited to one. With public read
    /// denied by Save's ACL, the records the query can return are those the current user may read.
    /// On error or no result the cache is set to null and the callback gets false.
    /// </summary>
    private static void FetchFromServer(ServerSynchronizeCallback callback) {
        if (!IsLogin()) {
            cacheServerSaveData = null;
            callback(false);
            return;
        }

        NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>(CLASS_NAME_SERVER_SAVE_KOHANE2_PERSONAL_SAVE);
        query.Limit = 1;
        query.OrderByDescending("updateDate");
        // クエリの実行
        query.FindAsync((List<NCMBObject> objList, NCMBException e) => {
            if (e != null) {
                Debug.Log("misstake!: " + e.ErrorMessage + ", " + e.ErrorCode);
                cacheServerSaveData = null;
                callback(false);
            } else {
                if (objList.Count > 0) {
                    cacheServerSaveData = objList[0];
                    callback(true);
                } else {
                    cacheServerSaveData =  null;
                    callback(false);
                }
            }
        });
    }

    /// <summary>
    /// The fetch's own result is ignored; the restore instead checks the cache, which the fetch
    /// leaves null on any failure or when no record exists.
    /// </summary>
    public static void PullFromServer(ServerSynchronizeCallback callback) {
        if (!IsLogin()) {
            callback(false);
            return;
        }

        // The restore reads the cache once the fetch has answered.
        FetchFromServer(_ => {
            if (cacheServerSaveData == null) {
                callback(false);
                return;
            }

            // Local flags are deleted before the restore so that entries false on the server do
            // not stay set locally.
            SaveManager.deletAllGetCostume();
            ArrayList costumeArray = (ArrayList)cacheServerSaveData[KEY_SERVER_SAVE_KOHANE2_PERSONAL_SAVE_COSTUME];
            for (int i = 0; i < costumeArray.Count; i++) {
                if ((bool)costumeArray[i]) {
                    SaveManager.saveGetCostume(i);
                }
            }
            // Convert.ToInt32 accepts whichever numeric type the stored number comes back as, then
            // it is cast to the costume enum.
            SaveManager.saveCurrentCostume((TreasureButton.COSTUME)Convert.ToInt32(cacheServerSaveData[KEY_SERVER_SAVE_KOHANE2_PERSONAL_SAVE_CURRENT_COSTUME]));

            SaveManager.deletAllGetItemKind();
            ArrayList treasureArray = (ArrayList)cacheServerSaveData[KEY_SERVER_SAVE_KOHANE2_PERSONAL_SAVE_TREASURE];
            // Walks a fixed 31 by 3 grid; a stored array with fewer entries throws here.
            for (int i = 0; i < 31; i++) {
                ArrayList itemKindArray = (ArrayList)treasureArray[i];
                for (int j = 0; j < 3; j++) {
                    if ((bool)itemKindArray[j]) {
                        SaveManager.saveGetItemKind(i, j);
                    }
                }
            }

            SaveManager.saveCoinCount(Convert.ToInt32(cacheServerSaveData[KEY_SERVER_SAVE_KOHANE2_PERSONAL_SAVE_COIN]));

            // Counts are restored by clearing them and then calling each save method once per
            // unit; a stored value of 3 gives three calls.
            SaveManager.deletGetUpTDrink();
            SaveManager.deletHopupTimer();
            SaveManager.deletStand();
            SaveManager.deletCoinWorld();
            for (int i = 0; i < Convert.ToInt32(cacheServerSaveData[KEY_SERVER_SAVE_KOHANE2_PERSONAL_SAVE_ITEM_UPPER_T_DRINK]); i++) {
                SaveManager.saveGetUpTDrink();
            }
            for (int i = 0; i < Convert.ToInt32(cacheServerSaveData[KEY_SERVER_SAVE_KOHANE2_PERSONAL_SAVE_ITEM_HOPUP_TIMER]); i++) {
                SaveManager.saveGetHopupTimer();
            }
            for (int i = 0; i < Convert.ToInt32(cacheServerSaveData[KEY_SERVER_SAVE_KOHANE2_PERSONAL_SAVE_ITEM_DOLL]); i++) {
                SaveManager.saveGetStand();
            }
            for (int i = 0; i < Convert.ToInt32(cacheServerSaveData[KEY_SERVER_SAVE_KOHANE2_PERSONAL_SAVE_ITEM_COIN_WORLD]); i++) {
                SaveManager.saveGetCoinWorld();
            }

            ArrayList highScoreArray = (ArrayList)cacheServerSaveData[KEY_SERVER_SAVE_KOHANE2_PERSONAL_SAVE_HIGH_SCORE];
            // An empty array skips the restore. Indices 1 to 30 are read, while Save also uploads
            // index 0. Stage records are not cleared first, so a stage whose server record has
            // Rank.None keeps its local record.
            if (highScoreArray.Count > 0) {
                for (int i = 1; i <= 30; ++i) {
                    string recordDataString = (string)highScoreArray[i];
                    StagePlayRecord record = StagePlayRecord.fromSaveDataString(recordDataString);
                    if (record.rank != StagePlayRecord.Rank.None) {
                        SaveManager.saveStageRecord(i, record);
                    }
                }
            }
            callback(true);
        });
    }

    /// <summary>
    /// Counts save records for the class without a login check; has is true when at least one
    /// record is visible.
    /// </summary>
    public static void HasSaveDataOnServer(ServerSynchronizeHasCallback callback) {
        NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>(CLASS_NAME_SERVER_SAVE_KOHANE2_PERSONAL_SAVE);
        query.OrderByDescending("updateDate");
        query.Limit = 1;
        query.CountAsync((int count, NCMBException e) => {
            if (e != null) {
                Debug.Log("misstake!: " + e.ErrorMessage + ", " + e.ErrorCode);
                callback(false, false);
            } else {
                callback(count > 0, true);
            }
        });
    }

    /// <summary>
    /// Server copy wins: local data is overwritten from the newest server record.
    /// </summary>
    public static void SetupByServer(ServerSynchronizeCallback callback) {
        PullFromServer(callback);
    }

    /// <summary>
    /// Local copy wins: local data is uploaded, updating the cached record if there is one.
    /// </summary>
    public static void SetupByLocal(ServerSynchronizeCallback callback) {
        Save(callback);
    }

    /// <summary>
    /// Deletes the logged-in user; with nobody logged in, the callback gets false without any
    /// server call.
    /// </summary>
    public static void RequestDeleteUserAccount(ServerSynchronizeCallback callback) {
        NCMBUser currentUser = NCMBUser.CurrentUser;
        if (currentUser == null) {
            callback(false);
        } else {
            currentUser.DeleteAsync((NCMBException e) => {
                if (e != null) {
                    Debug.Log("misstake!: " + e.ErrorMessage + ", " + e.ErrorCode);
                    callback(false);
                } else {
                    callback(true);
                }
            });
        }
    }
}
