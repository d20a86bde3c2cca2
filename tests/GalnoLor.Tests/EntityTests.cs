/*
 * Checks which field names the printer design lists offer for each list number, and that an
 * unknown number gives an empty list.
 */
using System.Linq;
using GalnoLor.EntityMain.Printer.Objects.Bluetooth;
using Xunit;

namespace GalnoLor.Tests
{
    public class EntityTests
    {
        [Fact]
        public void PrinterDesignFieldListsFollowTheirDataClass()
        {
            var header = eFields.FisFieldList(100).Select(f => f.FieldName).ToList();
            Assert.Contains("EvrakNo", header);
            Assert.Contains("GenelToplam", header);
            // List 102 is compared as a whole, so its order and its count of four both matter.
            Assert.Equal(new[] { "Aciklama", "Matrah", "Tutar", "KdvOran" }, eFields.FisFieldList(102).Select(f => f.FieldName));
            Assert.Contains("TutarYAZI", eFields.FisFieldList(201).Select(f => f.FieldName));
            Assert.Empty(eFields.FisFieldList(999));
        }
    }
}
