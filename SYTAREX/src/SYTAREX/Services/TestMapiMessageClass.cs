/*
 * Opens the mail dialog with a subject, body, one recipient and one attached file, then waits for
 * console input.
 */
using System;

namespace SYTAREX.Services
{
  public class TestMapiMessageClass
  {
    private static void Main(string[] args)
    {
      MapiMailMessage oMessage = new MapiMailMessage("Test Message", "Test Body");
      oMessage.Recipients.Add("Test@Test.com");
      oMessage.Files.Add(@"C:\del.txt");
      oMessage.ShowDialog();
      Console.ReadLine();
    }
  }
}
