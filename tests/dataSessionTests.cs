/*
 * Runs DataSession<testEntities, product> against a SQLite file through an attribute-mapped
 * ObjectContext. Each test instance points testEntities.file at a new temp file and creates the
 * product table. The tests then drive insert, get, tryGet, save and delete, and read the titles
 * back through a separately constructed session.
 */
using System.Collections.Generic;
using System.Data.Objects;
using System.Data.Objects.DataClasses;
using System.IO;
using System.Linq;
using PELDELIO.WEB.Library;
using Xunit;

[assembly: EdmSchema]

[EdmEntityType(NamespaceName = "testModel", Name = "product")]
public class product : EntityObject
{
    long _id;
    string _title;
    [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
    public long id { get { return _id; } set { ReportPropertyChanging("id"); _id = value; ReportPropertyChanged("id"); } }
    [EdmScalarProperty]
    public string title { get { return _title; } set { ReportPropertyChanging("title"); _title = value; ReportPropertyChanged("title"); } }
}

public class testEntities : ObjectContext
{
    /// <summary>
    /// Must be set before any testEntities is constructed, because the constructor reads it into
    /// the connection string.
    /// </summary>
    public static string file;
    /// <summary>
    /// Runs once, before the first context loads its metadata resources.
    /// </summary>
    static testEntities() { entityResources.install(); }
    public testEntities() : base("metadata=res://*/Model.csdl|res://*/Model.ssdl|res://*/Model.msl;provider=System.Data.SQLite;provider connection string=\"Data Source=" + file + "\"", "testEntities") { }
    public product get_product(string id)
    {
        // long.Parse throws FormatException on a non-numeric id, and SingleOrDefault gives null
        // when no row matches.
        long key = long.Parse(id);
        return CreateQuery<product>("product").Where(p => p.id == key).SingleOrDefault();
    }
}

public class dataSessionTests
{
    DataSession<testEntities, product> session;

    public dataSessionTests()
    {
        // xUnit builds a new instance for each Fact, so every test starts with its own empty
        // database file.
        testEntities.file = Path.GetTempFileName();
        session = new DataSession<testEntities, product>();
        session.db.ExecuteStoreCommand("CREATE TABLE product (id INTEGER PRIMARY KEY, title TEXT)");
    }

    product make(string title)
    {
        var p = session.create();
        p.title = title;
        return p;
    }

    static List<string> titles()
    {
        // The titles are sorted so the expected arrays can be compared directly.
        return new DataSession<testEntities, product>().query().Select(d => d.title).OrderBy(d => d).ToList();
    }

    [Fact]
    public void wholeCycle()
    {
        var p = session.insert(make("a"));
        Assert.True(p.id > 0);
        Assert.Equal(new[] { "a" }, titles());
        Assert.Same(p, session.get(d => d.title == "a"));
        Assert.Same(p, session.getByID(p.id.ToString()));
        p.title = "b";
        session.save();
        Assert.Equal(new[] { "b" }, titles());
        session.delete(p);
        Assert.Empty(titles());
    }

    [Fact]
    public void tryGetGivesNewUnlessOneMatches()
    {
        session.insert(new List<product> { make("a"), make("a"), make("b") });
        // Two rows titled a and no row titled c both give an unsaved product with id 0; only the
        // single b row is returned as found.
        Assert.Equal(0, session.tryGet(d => d.title == "a").id);
        Assert.Equal(0, session.tryGet(d => d.title == "c").id);
        Assert.Equal("b", session.tryGet(d => d.title == "b").title);
    }

    [Fact]
    public void listInsertAndDeleteByLambdaTouchOnlyMatches()
    {
        session.insert(new List<product> { make("a"), make("b"), make("a") });
        Assert.Equal(new[] { "a", "a", "b" }, titles());
        session.delete(d => d.title == "a");
        Assert.Equal(new[] { "b" }, titles());
    }

    [Fact]
    public void newSessionWorksOnTheSameContext()
    {
        var other = session.newSession<product>();
        Assert.Same(session.db, other.db);
        var p = other.insert(make("a"));
        Assert.Same(p, session.get(d => d.title == "a"));
    }
}
