/*
 * Carries a domain server address, its port and a web-access setting, all held as strings.
 */
namespace Veltario.NVR.CoreType.Entity
{
  public  class DomainServerForWebStream
  {
      // domain info
      public string _domainServer;
      /// <summary>
      /// The backing fields are public as well, so writes through a field or through its property
      /// reach the same value.
      /// </summary>
      public string DomainServer
      {
          get { return _domainServer; }
          set { _domainServer = value; }
      }

      public string _domainPort;
      public string DomainPort
      {
          get { return _domainPort; }
          set { _domainPort = value; }
      }

      public string _allowAccessWeb;
      public string AllowAccessWeb
      {
          get { return _allowAccessWeb; }
          set { _allowAccessWeb = value; }
      }
  }
}
