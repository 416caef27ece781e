/*
 * Queries global memory status into a local MEMORYSTATUS structure.
 */
using log4net;
namespace BraviVel.Model.Common
{
  public class MemeryCom
  {
    public void DetectMemery()
    {
      WinAPI.MEMORYSTATUS lpBuffer = new WinAPI.MEMORYSTATUS();
      WinAPI.GlobalMemoryStatus(ref lpBuffer);
    }
  }
}
