namespace Bellanex.Chat.Common {
  /// <summary>
  /// Only OK has an explicit value; the others count up from it, so UnknowLoginType is 1 and
  /// ServerRejectionMessage is 13.
  /// </summary>
  public enum ErrorCodes {
      OK = 0,
      UnknowLoginType,
      IncorretCaptcha,
      InternalError,
      InvalidProtocolFormat,
      NetworkProblem,
      InvalidUserNameOrPwd,
      InvalidClientTime,
      InvalidFastLogin,
      InvalidSMSLogin,
      InvalidUserName,
      InvalidProtocolVersion,
      InvalidSession,
      /// <summary>
      /// New codes added after this line leave every earlier value unchanged.
      /// </summary>
      ServerRejectionMessage,
  };
}
