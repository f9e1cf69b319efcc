/// <summary>
/// Holds a fixed set of color names as string constants and maps between a name and its index in
/// the Colors array, which is built once and then reused. AllColors returns a new array on every
/// call.
/// </summary>
public abstract class ColorList {

  public const string BLACK = "Black";
  public const string BLUE = "Blue";
  public const string BLUE_LIGHT = "BlueLight";
  public const string GRAY_DARK = "GrayDark";
  public const string GREEN = "Green";
  public const string ORANGE = "Orange";
  public const string WHITE = "White";
  public const string YELLOW = "Yellow";
  
  static string[] sColors;
  
  public static string[] Colors {
    get {
      if(sColors == null) {
        sColors = AllColors();
      }
      return sColors;
    }
  }
  
  public static string[] AllColors() {
    return new string[] {
      BLACK, BLUE, BLUE_LIGHT, GRAY_DARK, GREEN, ORANGE, WHITE, YELLOW
    };
  }
  
  public static string[] LightSubsetOfColors() {
    return new string[] {
      BLUE_LIGHT, GREEN, YELLOW
    };
  }
  
  /// <summary>
  /// An ID out of range returns a descriptive text instead of null.
  /// </summary>
  public static string GetColorByID(int pID) {
    if(pID >= 0 && pID < Colors.Length) {
      return Colors[pID];
    }
    return "no color with ID " + pID;
  }
  
  public static int GetColorID(string pColorName) {
    for(int i = 0; i < Colors.Length; i++) {
      if(Colors[i] == pColorName) return i;
    }
    return -1;
  }

}
