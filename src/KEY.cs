/// <summary>
/// The keys of the text table. A server error that is a number is read as one of these, so the
/// numbers are the ones the server sends.
/// </summary>
public enum KEY
{
    KEY_NOTICE_TITLE = 1,
    KEY_LOAD_SCENE_ERROR = 2,
    KEY_LOGINPAGE_CONNECT_ERROR = 3,
    KEY_RECONNECT_FAIL_TO_LOGIN_PAGE = 4,
    KEY_VERSION_IS_OLD = 5,
    KEY_REGISTER_SUCCESS = 6,
    KEY_REGISTER_LOCAL_TIPS_0 = 7,
    KEY_REGISTER_LOCAL_TIPS_1 = 8,
    KEY_REGISTER_LOCAL_TIPS_2 = 9,
    KEY_REGISTER_LOCAL_TIPS_3 = 10,
    KEY_REGISTER_LOCAL_TIPS_4 = 11,
    KEY_REGISTER_LOCAL_TIPS_5 = 12,
    KEY_REGISTER_LOCAL_TIPS_6 = 13,
    KEY_REGISTER_LOCAL_TIPS_8 = 14,
    KEY_REGISTER_LOCAL_TIPS_10 = 15,
    KEY_REGISTER_LOCAL_TIPS_11 = 16,
    KEY_LOGIN_USENAMENULL = 17,
    KEY_ESCAPE_GAME = 18,
}
