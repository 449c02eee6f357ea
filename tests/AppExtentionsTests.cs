/*
 * Checks the DataTable conversions in AppExtentions against the model classes. ToCollection must
 * turn each column's stored type into its property's type, keep defaults for DBNull and ignore
 * columns with no property. ToDataTable must mirror a list's properties as columns and its items
 * as rows. A private helper builds one-row tables from name and value pairs, so each test can
 * choose the exact type that every column holds.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web.Mvc;
using CylaTec.Model;
using CylaTec.Utility;
using Xunit;

namespace CylaTec.Tests
{
    public class AppExtentionsTests
    {
        /// <summary>
        /// Builds a one-row table from alternating column names and values. Each column takes the
        /// runtime type of its value, and DBNull gets a string column because it has no useful type
        /// of its own. Values must come in pairs: an odd count reads past the end of the array at i
        /// + 1.
        /// </summary>
        private static DataTable Table(params object[] columnsAndValues)
        {
            DataTable table = new DataTable();
            DataRow row = table.NewRow();
            for (int i = 0; i < columnsAndValues.Length; i += 2)
            {
                table.Columns.Add((string)columnsAndValues[i], columnsAndValues[i + 1] == DBNull.Value ? typeof(string) : columnsAndValues[i + 1].GetType());
            }
            table.Rows.Add(row);
            // Values are assigned in a second pass because every column has to exist before the
            // row can take a value for it.
            for (int i = 0; i < columnsAndValues.Length; i += 2)
            {
                row[(string)columnsAndValues[i]] = columnsAndValues[i + 1];
            }
            return table;
        }

        [Fact]
        public void ToCollectionConvertsEachColumnToItsPropertysType()
        {
            DateTime when = new DateTime(2026, 5, 4, 3, 2, 1);
            // Most values are given a type that differs from the type the assertions expect. For
            // example, int 7 is read back as 7L, long 1 as a short and decimal 5 as an int, so
            // Convert.ChangeType has real conversions to do.
            CourseDetail detail = Table("CourseID", 7, "CourseStatus", 1L, "HoleNo", 3, "Handicamp", 5m, "HoleCount", (byte)18,
                "CourseName", "Pine", "CourseCreatedOn", when, "TargetLatitude", 51.25).ToCollection<CourseDetail>().Single();
            Assert.Equal(7L, detail.CourseID);
            Assert.Equal((short)1, detail.CourseStatus);
            Assert.Equal(3m, detail.HoleNo);
            Assert.Equal(5, detail.Handicamp);
            Assert.Equal((short)18, detail.HoleCount);
            Assert.Equal("Pine", detail.CourseName);
            Assert.Equal(when, detail.CourseCreatedOn);
            Assert.Equal(51.25m, detail.TargetLatitude);

            // An unsigned 2UL has to become a long and 1L has to become a byte. ChangeType narrows
            // these values because each one fits the target range.
            AdminInfo admin = Table("Status_ID", 1L, "Roles_ID", 2UL).ToCollection<AdminInfo>().Single();
            Assert.Equal((byte)1, admin.Status_ID);
            Assert.Equal(2L, admin.Roles_ID);

            // A decimal has to become a double, -1.5, and an int has to become a double, 410.0.
            CreateHoleInfo hole = Table("Longitude", -1.5m, "Yardage", 410).ToCollection<CreateHoleInfo>().Single();
            Assert.Equal(-1.5, hole.Longitude);
            Assert.Equal(410.0, hole.Yardage);
        }

        [Fact]
        public void ToCollectionFillsSelectListItemsFromNumbersAndFlags()
        {
            // The long 12 has to become the string "12", and the long 1 has to become true,
            // because a non-zero number converts to true.
            SelectListItem item = Table("Value", 12L, "Text", "Pine", "Selected", 1L).ToCollection<SelectListItem>().Single();
            Assert.Equal("12", item.Value);
            Assert.Equal("Pine", item.Text);
            Assert.True(item.Selected);
        }

        [Fact]
        public void ToCollectionLeavesDefaultsForDbNullAndSkipsUnknownColumns()
        {
            // RowNo has no matching property, so it is skipped. Title and CreatedOn are DBNull, so
            // they keep their defaults: null and DateTime.MinValue.
            FoodBeverageInfo food = Table("ID", 4L, "Title", DBNull.Value, "CreatedOn", DBNull.Value, "RowNo", 9L)
                .ToCollection<FoodBeverageInfo>().Single();
            Assert.Equal(4L, food.ID);
            Assert.Null(food.Title);
            Assert.Equal(DateTime.MinValue, food.CreatedOn);
        }

        [Fact]
        public void ToDataTableHasAColumnPerPropertyAndARowPerItem()
        {
            // The second item leaves Target and TargetLatitude unset, so its null values go
            // through the DBNull path.
            var rows = new List<JsonUploadHole>
            {
                new JsonUploadHole { CourseID = 3, HoleNo = 1, Target = "Bunker", TargetLatitude = 1.5m },
                new JsonUploadHole { CourseID = 3, HoleNo = 2 }
            };
            DataTable table = AppExtentions.ToDataTable(rows);
            Assert.Equal("JsonUploadHole", table.TableName);
            // The columns must appear in the same order that GetProperties returns, because
            // ToDataTable adds them in that order.
            Assert.Equal(typeof(JsonUploadHole).GetProperties().Select(p => p.Name), table.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            Assert.Equal(2, table.Rows.Count);
            Assert.Equal("Bunker", table.Rows[0]["Target"]);
            Assert.Equal(1.5m, table.Rows[0]["TargetLatitude"]);
            // The null Target of the second item is stored as DBNull.Value, not as null.
            Assert.Equal(DBNull.Value, table.Rows[1]["Target"]);
        }
    }
}
