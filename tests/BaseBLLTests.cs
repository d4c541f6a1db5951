/*
 * Tests BaseBLL against a freshly rebuilt Book table holding Pen, Book, Lamp and Desk. The
 * constructor runs before each test, so every test expects Ids 1 to 4 in that order, whatever
 * other tests changed.
 */
using SolvaNex.BLL;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Xunit;

namespace SolvaNex.Tests
{
    public class BaseBLLTests
    {
        private readonly BaseBLL<Book> books = new BaseBLL<Book>();
        /// <summary>
        /// The titles after "C" are Pen, Lamp and Desk; Book sorts before it, which is why the
        /// filtered count is 3.
        /// </summary>
        private readonly List<SqlParameter> parameters = new List<SqlParameter> { new SqlParameter("@Title", "C") };

        public BaseBLLTests()
        {
            Program.CreateTable();
            foreach (string title in new[] { "Pen", "Book", "Lamp", "Desk" })
            {
                books.Add(new Book { Title = title });
            }
        }

        [Fact]
        public void Add()
        {
            Assert.Equal(1, books.Add(new Book { Title = "Chair" }));
            // Chair is the fifth insert into the fresh table, so it is expected to get Id 5.
            Assert.Equal(5, books.Find("Title='Chair'").Id);
        }

        [Fact]
        public void GetById()
        {
            Assert.Equal("Book", books.GetById(2).Title);
        }

        [Fact]
        public void Find()
        {
            Assert.Equal("Pen", books.Find("Title>@Title", parameters).Title);
            // Ordered by Title, the matches are Desk, Lamp and Pen, so the first row is Desk with
            // Id 4.
            Assert.Equal(4, books.Find("Title>@Title", "Title", parameters).Id);
        }

        [Fact]
        public void Update()
        {
            Book book = books.GetById(3);
            book.Title = "Bulb";
            Assert.Equal(1, books.Update(book));
            Assert.Equal("Bulb", books.GetById(3).Title);
        }

        [Fact]
        public void DeleteThenNoMatchGivesNull()
        {
            Assert.Equal(1, books.Delete(3));
            Assert.Null(books.GetById(3));
        }

        [Fact]
        public void GetDataTable()
        {
            DataTable table = books.GetDataTable("Title", "Title>@Title", "Title", parameters);
            Assert.Equal(new object[] { 3, 1, "Desk" }, new[] { table.Rows.Count, table.Columns.Count, table.Rows[0][0] });
        }

        [Fact]
        public void CountThenPageWithOneList()
        {
            Assert.Equal(4, books.GetPageCount());
            Assert.Equal(3, books.GetPageCount("Title>@Title", parameters));
            // Rows 2 to 3 of Desk, Lamp and Pen are Lamp and Pen. Column 0 holds RowNumber, so
            // each title is read from column 1.
            DataTable page = books.GetPageList("", "Title", "Title>@Title", "Title", 2, 3, parameters);
            Assert.Equal(new object[] { 2, "Lamp", "Pen" }, new[] { page.Rows.Count, page.Rows[0][1], page.Rows[1][1] });
        }
    }
}
