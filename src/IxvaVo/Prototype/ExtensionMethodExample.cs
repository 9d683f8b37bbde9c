/*
 * Static helper whose Test method ignores its argument and returns "fhi".
 */
namespace IxvaVo.Prototype
{  
    public static class ExtensionMethodExample
   {
        public static string Test(string inputstring)
        {
            return "f" + "hi";
        }
    }
}
