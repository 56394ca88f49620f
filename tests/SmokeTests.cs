using System.Windows.Forms;
using Xunit;
public class SmokeTests { [Fact] public void Works() { var f = new Form(); f.Show(); Application.DoEvents(); f.Close(); Assert.True(true); } }
