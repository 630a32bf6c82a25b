using System;
using System.Xml;
using Xunit;

namespace BuildingModeller.Tests
{
    public class ModelTests
    {
        [Fact]
        public void NewModelWithOneZoneIsSavedWithThatZone()
        {
            using (PluginFixture f = new PluginFixture())
            {
                Assert.True(f.Client.ClientAddBMElementZone(1, 0, "", false, "V1", "Z1", "Office", "", false));

                XmlDocument oDoc = new XmlDocument();
                oDoc.LoadXml(f.Client.ClientSaveToXml());
                Assert.NotNull(oDoc.SelectSingleNode("//variant[@bmid='V1']//element[@bmid='Z1']"));
            }
        }
    }
}
