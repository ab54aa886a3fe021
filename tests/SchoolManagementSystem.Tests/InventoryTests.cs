/*
 * Checks inventory categories, items, packages and orders. Some tests post to the admin pages
 * through the Site fixture, seeding rows by SQL under names tagged I1 to I3 so they stay apart in
 * the shared database. Others call the model DB classes after TestDatabase.Fresh, building their
 * rows with the Item and Package helpers.
 */
using System.Linq;
using SchoolManagementSystem.Models;
using Xunit;

namespace SchoolManagementSystem.Tests
{
    [Collection("Site")]
    public class InventoryTests
    {
        readonly Site site;

        public InventoryTests(Site site)
        {
            this.site = site;
        }


        [Fact]
        public void CategoryAndAnItemInItAreListed()
        {
            var admin = site.Admin();
            string grade = site.Insert("INSERT INTO Grades (Name) VALUES ('Grade I1');");
            admin.Post("/Admin/AddInventoryCateogry", "CategoryName", "Stationery I1");
            Assert.Contains("<td>Stationery I1</td>", admin.Get("/Admin/ListAllInventoryCategories"));
            string category = site.Sql("SELECT Id FROM InventoryCategories WHERE CategoryName = 'Stationery I1';");

            Assert.Contains("Stationery I1", admin.Get("/Admin/AddNewInventoryItem"));
            // The uniform size is posted empty for an item that is not a uniform.
            string page = admin.Post("/Admin/AddNewInventoryItem", "ItemName", "Pencil I1", "ItemCategory", category, "GradeId", grade,
                "PurchasedPrice", "1", "SalePrice", "2", "Quantity", "50", "UniformSize", "");
            Assert.Contains("New Item Added", page);
            // The list shows category and grade by name, resolved from the posted ids, followed by
            // purchase price, sale price and quantity.
            Assert.Contains("<td>Pencil I1</td><td>Stationery I1</td><td>Grade I1</td><td>1</td><td>2</td><td>50</td>", admin.Get("/Admin/ListAllInventoryItems"));
        }

        [Fact]
        public void PackageIsListedWithItsItems()
        {
            var admin = site.Admin();
            string grade = site.Insert("INSERT INTO Grades (Name) VALUES ('Grade I2');");
            string category = site.Insert("INSERT INTO InventoryCategories (CategoryName) VALUES ('Books I2');");
            string book = site.Insert("INSERT INTO InventoryItems (ItemName, ItemCategory, GradeId, PurchasedPrice, SalePrice, Quantity) VALUES ('Reader I2', " + category + ", " + grade + ", 5, 8, 3);");
            string atlas = site.Insert("INSERT INTO InventoryItems (ItemName, ItemCategory, GradeId, PurchasedPrice, SalePrice, Quantity) VALUES ('Atlas I2', " + category + ", " + grade + ", 7, 12, 3);");
            Assert.Contains("Atlas I2", admin.Get("/Admin/GetAllItemsInGrade/" + grade));

            // items and ItemPriceList repeat in the same order, so the first item is priced 7 and
            // the second 10. PackagePrice 17 equals 7 + 10, and TotalPrice 20 equals the two sale
            // prices 8 + 12.
            admin.Post("/Admin/CreateInventoryPackage2", "GradeId", grade, "PackageName", "Starter I2", "items", book, "items", atlas,
                "ItemPriceList", "7", "ItemPriceList", "10", "PackagePrice", "17", "TotalPrice", "20");
            // The package's items are shown by name, with each name followed by " | " and a bar at
            // the start.
            Assert.Contains("<td>Starter I2</td><td>Grade I2</td><td>|Reader I2  | Atlas I2  | </td><td>17</td><td>20</td>", admin.Get("/Admin/ListAllInventoryPackage"));
            string package = site.Sql("SELECT Id FROM InventoryPackages WHERE PackageName = 'Starter I2';");
            Assert.Contains("<td>Atlas I2</td>", admin.Get("/Admin/ViewInventoryItemsInPackage/" + package));
        }

        [Fact]
        public void OrderIsPendingAndLowersTheStock()
        {
            var admin = site.Admin();
            string grade = site.Insert("INSERT INTO Grades (Name) VALUES ('Grade I3');");
            // A second student in the grade makes sure the orders are tied to the posted studentId
            // and not just to the grade.
            site.Insert("INSERT INTO Students (FirstName, GradeId) VALUES ('Imran', " + grade + ");");
            string buyer = site.Insert("INSERT INTO Students (FirstName, GradeId) VALUES ('Ilham', " + grade + ");");
            string category = site.Insert("INSERT INTO InventoryCategories (CategoryName) VALUES ('Bags I3');");
            string item = site.Insert("INSERT INTO InventoryItems (ItemName, ItemCategory, GradeId, PurchasedPrice, SalePrice, Quantity) VALUES ('Bag I3', " + category + ", " + grade + ", 20, 31, 2);");
            // ItemList holds the bag's id as text, so ordering the package also draws on the bag's
            // stock.
            string package = site.Insert("INSERT INTO InventoryPackages (PackageName, GradeId, ItemList, PackagePrice, TotalPrice) VALUES ('Kit I3', " + grade + ", '" + item + "', 25, 31);");

            // The items list must offer a studentId field so that an order can name the student.
            Assert.Contains("name=\"studentId\"", admin.Get("/Admin/ListAllInventoryItems"));
            admin.Get("/Admin/OrderInventoryItem?id=" + item + "&studentId=" + buyer);
            admin.Get("/Admin/OrderInventoryPackage?id=" + package + "&studentId=" + buyer);

            string orders = admin.Get("/Admin/ViewAllInventoryItems");
            // The item order is priced at the item's sale price of 31, and the package order at
            // its PackagePrice of 25. Both orders start as pending.
            Assert.Contains("<td>" + buyer + "</td><td>" + item + "</td><td></td><td>pending</td><td>31</td>", orders);
            Assert.Contains("<td>" + buyer + "</td><td></td><td>" + package + "</td><td>pending</td><td>25</td>", orders);
            // Stock goes from 2 to 0, one for the item order and one for the package that contains
            // the bag.
            Assert.Equal("0", site.Sql("SELECT Quantity FROM InventoryItems WHERE Id = " + item + ";"));
        }

        /// <summary>
        /// Saves an item with fixed prices of 5 to buy and 9 to sell, then returns the same object
        /// so callers can use its Id.
        /// </summary>
        static InventoryItem Item(string name, int categoryId, int gradeId, int quantity)
        {
            var item = new InventoryItem { ItemName = name, ItemCategory = categoryId, GradeId = gradeId, PurchasedPrice = 5, SalePrice = 9, Quantity = quantity };
            new InventoryItemDB().AddNewItem(item);
            return item;
        }

        /// <summary>
        /// Resets the database and builds one grade and a Uniform category. The shirt has stock 1
        /// and the book stock 4. The package's ItemList and ItemPriceList pair the items with
        /// prices by position: shirt 7, book 3.5. PackagePrice 10.5 equals 7 + 3.5, and TotalPrice
        /// 18 equals the two sale prices 9 + 9.
        /// </summary>
        static InventoryPackage Package(out InventoryItem shirt, out InventoryItem book)
        {
            TestDatabase.Fresh();
            Grade grade = new GradeDB().AddNewGrade(new Grade { Name = "Grade 4", MaxStudents = 30 });
            var category = new InventoryCategory { CategoryName = "Uniform" };
            new InventoryCategoryDB().AddNewCategory(category);
            shirt = Item("Shirt", category.Id, grade.Id, 1);
            book = Item("Book", category.Id, grade.Id, 4);
            var package = new InventoryPackage { GradeId = grade.Id, PackageName = "Kit", ItemList = shirt.Id + "," + book.Id, ItemPriceList = "7,3.5", PackagePrice = 10.5, TotalPrice = 18 };
            new InventoryPackageDB().AddNewInventoryPackage(package);
            return package;
        }

        [Fact]
        public void BooksOfAGradeAreThatGradesBooksOnly()
        {
            TestDatabase.Fresh();
            Grade four = new GradeDB().AddNewGrade(new Grade { Name = "Grade 4" });
            Grade five = new GradeDB().AddNewGrade(new Grade { Name = "Grade 5" });
            var books = new InventoryCategory { CategoryName = "Books" };
            new InventoryCategoryDB().AddNewCategory(books);
            Item("Reader 4", books.Id, four.Id, 1);
            Item("Reader 5", books.Id, five.Id, 1);

            // Books of another grade in the same category must be left out.
            Assert.Equal(new[] { "Reader 4" }, new InventoryItemDB().GetAllBooksInGrade(four.Id).Select(i => i.ItemName));
        }

        [Fact]
        public void PackagePriceListPairsEachItemWithItsPrice()
        {
            InventoryItem shirt, book;
            var package = Package(out shirt, out book);

            var items = new PackageItemsViewModel().GetPackageItems(package.Id).ItemsList;

            // Each item gets the price at the same position in ItemPriceList.
            Assert.Equal(new[] { "Shirt 7", "Book 3.5" }, items.Select(i => i.ItemName + " " + i.PackagePrice));
        }

        [Fact]
        public void ItemOutOfStockCannotBeOrderedAndItsPackageStillOpens()
        {
            InventoryItem shirt, book;
            var package = Package(out shirt, out book);

            // Takes the ids as a string; here it holds one id, which lowers the shirt's stock from
            // 1 to 0.
            new InventoryItemDB().DecreaseItemsQuantity(shirt.Id + "");

            var rows = new ListInventoryItemsViewModel().GetInventoryItemsViewModel(new InventoryItemDB().GetAllInventoryItems());
            // Only the item with no stock left becomes unorderable; the book still has 4.
            Assert.Equal(new[] { "Shirt False", "Book True" }, rows.Select(r => r.ItemName + " " + r.CanOrder));
            // A single out-of-stock item makes the whole package unorderable, yet the package
            // still lists both of its items.
            Assert.False(new InventoryPackageDB().GetInventoryPackageViewModel().Single().CanOrder);
            Assert.Equal(2, new InventoryPackageDB().GetAllItemsInPackage(package.Id).Count);
        }
    }
}
