/*
 * Serves UI text for several languages from string arrays indexed by UIStringID, reading from the
 * array for the current language. The static constructor selects the default language's array
 * before first use, and setting UILanguage repoints the current array only when the language
 * changes. Both textTable and each inner array are read by plain casts to int, so the order of the
 * outer arrays must match UILanguage's values and every inner array must list its texts in
 * UIStringID order. No caching or copying happens; Get simply indexes the selected array.
 */
namespace WellaTor
{
	/// <summary>
	/// Static, so one language setting is shared by every caller in the process.
	/// </summary>
	public static class UIStringTable
	{
        /// <summary>
        /// Points at one of textTable's inner arrays; Get reads from it and only the static
        /// constructor and the UILanguage setter reassign it.
        /// </summary>
        static string [] currentTable;
        /// <summary>
        /// Kept in step with currentTable: both are assigned together in the static constructor and
        /// in the setter.
        /// </summary>
        static UILanguage currentLanguageId;
        /// <summary>
        /// Language the static constructor starts with.
        /// </summary>
        static UILanguage defaultLanguageId = UILanguage.English;

		/// <summary>
		/// Four arrays, indexed by (int)UILanguage: English, Japanese, Simplified Chinese and
		/// Traditional Chinese text. Every array must hold the entry for each UIStringID at the
		/// same position; a shorter array makes Get throw IndexOutOfRangeException for the ids past
		/// its end. Positions are zero-based, e.g. the FailedToListFiles text is the seventeenth
		/// string, index 16. Entries such as {0}KB are format strings, so string.Format(text, 12)
		/// gives 12KB.
		/// </summary>
		static string [][] textTable = {
			new string [] {
				"Username",
				"Password",
				"Login",
				"Regist",
				"Regist",
				"Back",
				"{0}B",            /* FileSizeB */
				"{0}MB",           /* FileSizeMB */
				"{0}KB",           /* FileSizeKB */
				"{0}G",            /* FileSizeG */ 
                "Login failed, please try again later.", /* LoginFailed */
                "Username can not be empty.", /* UsernameEmpty, */
                "Password can not be empty.", /* PasswordEmpty, */
                "Username does not exist", /* UsernameError, */
                "The password is incorrect", /*PasswordError, */
                "Regist failed, please try again later", /*RegistFailed, */
                "Failed to get file list", /* FailedToListFiles 16 */
                "This file can not be played", /* CanNotPlayFile */
                "The picture url is empty.", /* ImgLinkEmpty */
                "Failed to download the image.", /* ImgDownloadFailed */
                "Invalid audio url", /* AudioLinkInvalid */
                "Failed to download the music.", /* AudioDownloadFailed */
                "The current download task is not completed, please try again later",  /*AudioDownloadTaskNotComplete*/
                "This file type is not supported",  /*FileTypeNotSupport*/
                "Invalid download url", /*DownloadLinkfor document; 24*/
                "Failed to download file, please try again later.", /* DocumentDownloadException; 25*/
                "Menu",
                "Previous",
                "Next",
                "Add a bookmark",
                "Enlarge font",
                "Narrow font",
                "Close",
                "Load bookmark",
                "Input bookmark name",
                "Bookmark name",
                "Save",
                "Cancel",
                "Bookmark name can not empty",
                "Save bookmark success",
                "Failed to save bookmark",
                "Load bookmark",
                "Load bookmark",
                "Delete bookmark",
                "Exit",
                "No bookmark",
                "Downloaded",
                "Cancel",
                "Loading...",
                "Use your Dropbox account login",
                "Upload",
                "Album",
                "Camera",
                "No camera.",
                "Uploading...",

				},
			new string [] {
				"ユーザー名",
				"パスワード",
				"ログイン",
				"登録",
				"登録",
				"バック",
				"{0}B",            /* FileSizeB */
				"{0}MB",           /* FileSizeMB */
				"{0}KB",           /* FileSizeKB */
				"{0}G",            /* FileSizeG */ 
                "ログインが失敗しました、もう一度お試しください", /* LoginFailed */
                "ユーザー名を入力してください", /* UsernameEmpty, */
                "パスワードを入力してください", /* PasswordEmpty, */
                "ユーザ名は存在しません", /* UsernameError, */
                "パスワードが正しくありません", /*PasswordError, */
                "登録に失敗しました、もう一度お試しください", /*RegistFailed, */
                "ファイルリストの取得に失敗しました", /* FailedToListFiles 16 */
                "このファイルは再生できません", /* CanNotPlayFile */
                "写真Linkは空です", /* ImgLinkEmpty */
                "画像のダウンロードに失敗しました", /* ImgDownloadFailed */
                "無効なオーディオリンク", /* AudioLinkInvalid */
                "音楽ダウンロードが失敗しました", /* AudioDownloadFailed */
                "現在のダウンロードタスクが完了していない、後でもう一度お試しください", /*AudioDownloadTaskNotComplete*/
                "このファイルの種類はサポートされていません",  /*FileTypeNotSupport*/
                "無効なダウンロードリンク", /*DownloadLinkForDocument; 24*/
                "ファイルのダウンロードが失敗しました", /* DocumentDownloadException; 25*/
                "メニュー",
                "前",
                "次",
                "ブックマークを追加",
                "フォントを拡大",
                "フォントを小さい",
                "閉じる",
                "ブックマークを読む",
                "ブックマーク名を入力",
                "ブックマーク名",
                "保存",
                "キャンセル",
                "ブックマーク名を入力してください",
                "ブックマークを保存しました",
                "ブックマークを保存失敗しました",
                "ブックマークを選択",
                "読む",
                "削除",
                "やめる",
                "ブックマークが存在しない",
                "ダウンロードしたファイル",
                "キャンセル",
                "読み込み中...",
                "あなたのDropboxアカウントでログイン",
                "アップロード",
                "アルバム",
                "カメラ",
                "カメラはありません。",
                "アップロード...",
				},
			new string [] {
				"用户名",
				"密    码",
				"登  录",
				"注  册",
				"注册",
				"返回",
				"{0}B",            /* FileSizeB */
				"{0}MB",           /* FileSizeMB */
				"{0}KB",           /* FileSizeKB */
				"{0}G",            /* FileSizeG */ 
                "登录失败，请稍后再试", /* LoginFailed */
                "用户名不能为空", /* UsernameEmpty, */
                "密码不能为空", /* PasswordEmpty, */
                "用户名不存在", /* UsernameError, */
                "密码不正确", /*PasswordError, */
                "注册失败，请稍后再试", /*RegistFailed, */
                "获取文件列表失败", /* FailedToListFiles 16 */
                "无法播放此文件", /* CanNotPlayFile */
                "图片链接为空", /* ImgLinkEmpty */
                "图片下载失败", /* ImgDownloadFailed */
                "无效音频链接", /* AudioLinkInvalid */
                "音乐下载失败，请稍后再试", /* AudioDownloadFailed */
                "当前下载任务未完成，请稍后再试", /*AudioDownloadTaskNotComplete*/
                "暂不支持此文件类型",  /*FileTypeNotSupport*/
                "无效下载链接", /*DownloadLinkForDocument; 24*/
                "文档下载失败，请稍后再试", /* DocumentDownloadException; 25*/
                "菜单",
                "上一页",
                "下一页",
                "添加书签",
                "字体放大",
                "字体缩小",
                "关  闭",
                "读取书签",
                "请输入书签名称",
                "书签名称",
                "保存",
                "取消",
                "书签名称不能为空",
                "保存书签成功",
                "保存书签失败",
                "选择书签",
                "读取书签",
                "删除书签",
                "退出",
                "没有书签",
                "已下载文件",
                "取消",
                "加载中...",
                "使用您的Dropbox账号登录",
                "上传",
                "相册",
                "相机",
                "找不到相机。",
                "上传中...",

				},
			new string [] {
				"用戶名",
				"密    碼",
				"登  錄",
				"註  冊",
				"註冊",
				"返回",
				"{0}B",            /* FileSizeB */
				"{0}MB",           /* FileSizeMB */
				"{0}KB",           /* FileSizeKB */
				"{0}G",            /* FileSizeG */ 
                "登錄失敗，請稍後再試", /* LoginFailed */
                "用戶名不能為空", /* UsernameEmpty, */
                "密碼不能為空", /* PasswordEmpty, */
                "用戶名不存在", /* UsernameError, */
                "密碼不正確", /*PasswordError, */
                "註冊失敗，請稍後再試", /*RegistFailed, */
                "獲取文件列表失敗", /* FailedToListFiles 16 */
                "無法播放此文件", /* CanNotPlayFile */
                "圖片鏈接為空", /* ImgLinkEmpty */
                "圖片下載失敗", /* ImgDownloadFailed */
                "無效音頻鏈接", /* AudioLinkInvalid */
                "音樂下載失敗，請稍後再試", /* AudioDownloadFailed */
                "當前下載任務未完成，請稍後再試", /*AudioDownloadTaskNotComplete*/
                "暫不支持此文件類型",  /*FileTypeNotSupport*/
                "無效下載鏈接", /*DownloadLinkForDocument; 24*/
                "文檔下載失敗，請稍後再試", /* DocumentDownloadException; 25*/
                "菜單",
                "上一頁",
                "下一頁",
                "添加書簽",
                "字體放大",
                "字體縮小",
                "關  閉",
                "讀取書簽",
                "請輸入書簽名稱",
                "書簽名稱",
                "保存",
                "取消",
                "書簽名稱不能為空",
                "保存書簽成功",
                "保存書簽失敗",
                "選擇書簽",
                "讀取書簽",
                "刪除書簽",
                "退出",
                "沒有書簽",
                "已下載文件",
                "取消",
                "加載中...",
                "使用您的Dropbox賬號登錄",
                "上傳",
                "相冊",
                "相機",
                "找不到相機。",
                "上傳中...",
				}

			};

        /// <summary>
        /// Runs once before the first member access, so Get works even if UILanguage was never set.
        /// </summary>
        static UIStringTable ()
        {
            currentLanguageId = defaultLanguageId;
            // Casting the enum to int picks the outer array; a value outside 0 to 3 would throw
            // IndexOutOfRangeException, since textTable has four arrays.
            currentTable = textTable[(int)currentLanguageId];
        }

        /// <summary>
        /// Returns the string at the id's integer position in the current language array with no
        /// bounds check. Example: with the English array selected, an id whose value is 16 yields
        /// "Failed to get file list".
        /// </summary>
        public static string Get (UIStringID id)
        {
            return currentTable[(int)id];
        }

		/// <summary>
		/// Reading returns the language whose array Get currently uses.
		/// </summary>
		public static UILanguage UILanguage {
			get { 
				return  currentLanguageId;
			}

			set { 
				// Setting the same language does nothing; otherwise currentTable is repointed so
				// later Get calls return the new language's text, while strings already fetched
				// keep their old text.
				if (currentLanguageId != value) {
					currentLanguageId = value;
                    currentTable = textTable[(int)currentLanguageId];
				}
			}
		}
    }
}
