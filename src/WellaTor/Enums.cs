namespace WellaTor
{
	/// <summary>
	/// Folder comes first: a new row's default Logo value keeps the folder icon.
	/// </summary>
	public enum FileType
	{
		Folder,
		PNG,
		JPG,
		GIF,
		BMP,
		TIFF,
		MP3,
		TEXT,
		OTHER
	}

	public enum FileContentType
	{
		Folder,
		Photo,
		Music,
		Text,
		Other
	}

	public enum ResourceDownloadState
	{
		Init,
		Ready,
		Downloading,
		Finish,
		Failure
	}

	public enum ResourceDisplayType
	{
		None,
		LoadFromLocal,
		LoadByDownloading
	}

	/// <summary>
	/// In the order of UIStringTable's language arrays.
	/// </summary>
	public enum UILanguage
	{
		English,
		Janpanse,
		Chinese_simple,
		Chinese_tradition
	}

	public enum MonthType
	{
		January = 1,
		February,
		March,
		April,
		May,
		June,
		July,
		August,
		September,
		October,
		November,
		December
	}

	/// <summary>
	/// Each value indexes every language array of UIStringTable, in the arrays' order.
	/// </summary>
	public enum UIStringID
	{
		ID_USERNAME,
		ID_PASSWORD,
		ID_BTN_LOGIN,
		ID_BTN_REGIST,
		ID_REGIST_TITLE,
		ID_BTN_BACK,
		ID_SIZE_BYTE,
		ID_SIZE_MB,
		ID_SIZE_KB,
		ID_SIZE_GB,
		ID_LOGIN_FAILED_REM,
		ID_USERNAME_EMPTY_REM,
		ID_PASSWORD_EMPTY_REM,
		ID_USERNAME_ERROR_REM,
		ID_PASSWORD_ERROR_REM,
		ID_REGIST_FAILED_REM,
		ID_LIST_FILES_FAILED_REM,
		ID_PLAY_FAILED_REM,
		ID_NOT_FOUND_PIC_URL,
		ID_RESOURCE_LOAD_FAILED,
		ID_AUDIO_URL_EMPTY_REM,
		ID_AUDIO_DOWNLOAD_FAILED_REM,
		ID_AUDIO_DOWNLOADING_REM,
		ID_NOT_OPEN_FILE_REM,
		ID_TEXT_URL_EMPTY_REM,
		ID_TEXT_DOWNLOAD_FAILED_REM,
		ID_BTN_MENU,
		ID_BTN_PREV_PAGE,
		ID_BTN_NEXT_PAGE,
		ID_BTN_ADD_BOOKMARK,
		/// <summary>"Enlarge font": its button's handler grows the font.</summary>
		ID_BTN_FONT_ZOOM_OUT,
		/// <summary>"Narrow font".</summary>
		ID_BTN_FONT_ZOOM_IN,
		ID_BTN_MENU_CLOSE,
		ID_BTN_READ_BOOKMARK,
		ID_CREATE_BM_TITLE,
		ID_CREATE_BM_DEFAULT_INPUT,
		ID_BTN_SAVE,
		ID_BTN_CANCEL,
		ID_BOOKMARK_EMPTY_REM,
		ID_ADD_BOOKMARK_SUC,
		ID_ADD_BOOKMARK_FAILURE,
		ID_SELECT_BOOKMARK_TITLE,
		ID_BTN_READ_BOOKMARK_TEXT,
		ID_BTN_REMOVE_BOOKMARK_TEXT,
		ID_BTN_EXIT_TEXT,
		ID_NO_BOOKMARK_REM,
		ID_DOWNLOAD_MANAGER,
		ID_CANCEL,
		ID_LOADING,
		ID_USE_DROBOX_LOGIN,
		ID_UPLOAD,
		ID_ALBUM,
		ID_CAMERA,
		ID_NO_CAMERA_DEVICE,
		ID_UPLOADING
	}
}
