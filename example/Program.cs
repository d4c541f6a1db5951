/*
 * Sets up an empty Book table, then takes one entity through add, lookup, search, update, count,
 * paging, cache and delete, printing each result. Every database call reads the SolvaNex
 * connection string. CreateTable must run first, and each later step depends on the rows the
 * earlier steps leave behind.
 */
using SolvaNex.BLL;
using SolvaNex.Utility.CacheUtility;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;

public class Book
{
    public int Id { get; set; }
    public string Title { get; set; }
}

public class Program
{
    public static void CreateTable()
    {
        ConnectionStringSettings settings = ConfigurationManager.ConnectionStrings["SolvaNex"];
        DbConnection connection = DbProviderFactories.GetFactory(settings.ProviderName).CreateConnection();
        connection.ConnectionString = settings.ConnectionString;
        connection.Open();
        DbCommand command = connection.CreateCommand();
        // Dropping the table before creating it lets every run start empty, so the two inserts
        // below are expected to come back as Id 1 and Id 2.
        command.CommandText = "DROP TABLE IF EXISTS Book; CREATE TABLE Book (Id INTEGER PRIMARY KEY, Title TEXT)";
        command.ExecuteNonQuery();
        connection.Close();
    }

    public static void Main()
    {
        CreateTable();
        BaseBLL<Book> books = new BaseBLL<Book>();
        Console.WriteLine("Added: " + (books.Add(new Book { Title = "Emma" }) + books.Add(new Book { Title = "Dracula" })));
        Console.WriteLine("Id 2: " + books.GetById(2).Title);
        Book book = books.Find("Title=@Title", new List<SqlParameter> { new SqlParameter("@Title", "Emma") });
        book.Title = "Persuasion";
        Console.WriteLine("Updated: " + books.Update(book));
        Console.WriteLine("Count: " + books.GetPageCount());
        SolvaNexCache.GetInstance().AddObject("page", books.GetPageList(1, 1));
        // The cache returns an object, so the page is cast back to DataTable before its Title
        // column is read.
        Console.WriteLine("Page: " + ((DataTable)SolvaNexCache.GetInstance().GetCache("page")).Rows[0]["Title"]);
        Console.WriteLine("Rows: " + books.GetDataTable("Id>1").Rows.Count);
        Console.WriteLine("Deleted: " + books.Delete(2));
    }
}
