using Xunit;
namespace Tests { public class Scratch { [Fact] public void Where() { throw new System.Exception(typeof(MainProject.OnLineSetUp).Assembly.Location + " | " + typeof(MainProject.OnLineSetUp).Assembly.CodeBase + " | " + System.Environment.CurrentDirectory + " | " + System.Environment.GetEnvironmentVariable("LD_LIBRARY_PATH")); } } }
