/*
 * Flag tests for ScnObjectTypes values.
 */
namespace BalsaCore
{
  public static class ScnObjectTypesUtil
  {
    /// <summary>
    /// IsSet means any bit matches, like AnySet; AllSet with zero bits is always true.
    /// </summary>
    public static bool IsSet(this ScnObjectTypes sot, ScnObjectTypes bits) => AnySet(sot, bits);
    public static bool AnySet(this ScnObjectTypes sot, ScnObjectTypes bits) => (sot & bits) != 0;
    public static bool AllSet(this ScnObjectTypes sot, ScnObjectTypes bits) => (sot & bits) == bits;
  }
}
