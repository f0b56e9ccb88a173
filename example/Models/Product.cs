/*
 * Defines the product row that the example grid shows and edits, and the in-memory list behind it.
 * HomeController pages, deletes from and saves into that list. Program registers ProductStore as a
 * singleton, so every request reads and changes the same rows.
 */
namespace JqGridExample.Models;

public enum ProductStatus
{
    Active,
    Discontinued
}

public class Product
{
    public int Id { get; set; }

    public string Name { get; set; }

    public decimal Price { get; set; }

    public ProductStatus Status { get; set; }

    /// <summary>
    /// These defaults give a row built without notes, tags or attributes "", [] and {} in its JSON,
    /// as the expected Stapler row in the tests shows.
    /// </summary>
    public string Notes { get; set; } = "";

    public string[] Tags { get; set; } = [];

    public Dictionary<string, string> Attributes { get; set; } = [];
}

/// <summary>
/// The example's data: an in-memory list, one for the whole app.
/// </summary>
public class ProductStore
{
    /// <summary>
    /// Ids are unique here, and Save and Delete find rows by id.
    /// </summary>
    public List<Product> Products { get; } =
    [
        new Product { Id = 1, Name = "Pencil", Price = 0.5m, Status = ProductStatus.Active, Notes = "Soft\nHB", Tags = ["wood", "office"], Attributes = new() { ["color"] = "yellow" } },
        new Product { Id = 2, Name = "Notebook", Price = 3.2m, Status = ProductStatus.Active, Tags = ["paper"] },
        new Product { Id = 3, Name = "Eraser", Price = 0.8m, Status = ProductStatus.Discontinued },
        new Product { Id = 4, Name = "Stapler", Price = 12m, Status = ProductStatus.Active },
        new Product { Id = 5, Name = "Ruler", Price = 1.5m, Status = ProductStatus.Discontinued }
    ];
}
