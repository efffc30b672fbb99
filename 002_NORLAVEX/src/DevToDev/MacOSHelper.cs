/*
 * Declares an empty MacOSHelperNative class and a MacOSHelper class whose static methods do no
 * work. Every string method returns null whatever its argument, and the void methods return
 * immediately, so callers must handle null.
 */
namespace DevToDev {
  public class MacOSHelperNative {
  }

  public class MacOSHelper {
    public static string dtd_g() {
      return null;
    }

    public static string dtd_o() {
      return null;
    }

    public static string dtd_p() {
      return null;
    }

    public static string dtd_a() {
      return null;
    }

    public static string dtd_e() {
      return null;
    }

    public static string dtd_f() {
      return null;
    }

    public static string dtd_d() {
      return null;
    }

    public static void dtd_z() {
    }

    public static string dtd_i(string a) {
      return null;
    }

    public static void dtd_j(string a) {
    }
  }
}
