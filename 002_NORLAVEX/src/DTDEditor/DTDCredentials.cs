/*
 * Holds a platform, key and secret that XmlSerializer reads and writes as attributes; the
 * parameterless constructor defaults to Android with empty strings.
 */
using System;
using System.Xml.Serialization;

namespace DTDEditor {
  [Serializable]
  public class DTDCredentials {
    [XmlAttribute("platform")]
    public DTDPlatform Platform;
    [XmlAttribute("key")]
    public string Key;
    [XmlAttribute("secret")]
    public string Secret;

    public DTDCredentials() {
      Platform = DTDPlatform.Android;
      Key = string.Empty;
      Secret = string.Empty;
    }

    public DTDCredentials(DTDPlatform platform, string key, string secret) {
      Platform = platform;
      Key = key;
      Secret = secret;
    }
  }
}
