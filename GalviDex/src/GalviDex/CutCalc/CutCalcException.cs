namespace GalviDex.CutCalc
{
  using System ;

  /// <summary>
  /// 裁剪计算模块的异常.
  /// </summary>
  public class CutCalcException : Exception
  {
    /// <summary>
    /// Message numbers (WTLang) of the calculation errors.
    /// </summary>
    public static class ErrorCodes
    {
      public const int ParameterMissingError = 11, ParameterOutOfRange = 12, ParameterMinValue = 13, Ausbohr = 14,
        Ausladung = 15, BasisNotFound = 16, Schneidstoff = 17, SchneidstoffParameter = 18, Schnitttiefe = 19,
        Werkzeugdurchmesser = 20;
    }

    /// <summary>
    /// 消息号 (从消息资源获取错误消息用).
    /// </summary>
    public int MsgNo ;

    /// <summary>
    /// 消息后缀1 (获取完整的错误消息对话框用).
    /// </summary>
    public string MsgSuffix1 ;

    /// <summary>
    /// 消息后缀2 (获取完整的错误消息对话框用).
    /// </summary>
    public string MsgSuffix2 ;

    /// <summary>
    /// 构造方法.
    /// </summary>
    public CutCalcException ( ) : base ( "CutCalc operation error." )
    {
    }

    /// <summary>
    /// 构造方法.
    /// </summary>
    /// <param name="msgNo">消息号</param>
    /// <param name="msgSuffix1">消息后缀1</param>
    /// <param name="msgSuffix2">消息后缀2</param>
    public CutCalcException ( int msgNo, string msgSuffix1 = null , string msgSuffix2 = null ) : this ( )
    {
      // Chained through the parameterless constructor, so Message is always the fixed "CutCalc
      // operation error." text and the dialog text must come from MsgNo. Omitted suffixes stay
      // null, and the string constructor leaves MsgNo at 0.
      MsgNo     = msgNo     ;
      MsgSuffix1 = msgSuffix1 ;
      MsgSuffix2 = msgSuffix2 ;
    }

    /// <summary>
    /// 构造方法.
    /// </summary>
    /// <param name="msg">异常消息</param>
    /// <param name="innerException">内部异常</param>
    public CutCalcException ( string msg , Exception innerException = null ) : base ( msg , innerException )
    {
    }
  }
}
