using System.Text.Json.Serialization;
using JqGridExample.Models;

var builder = WebApplication.CreateBuilder(args);

// Enums by name, as the grid's rows come back from the save button.
builder.Services.AddControllersWithViews().AddJsonOptions(options => options.JsonSerializerOptions.Converters.Add(new JsonStringEnumConverter()));
builder.Services.AddSingleton<ProductStore>();

var app = builder.Build();

// Serves the library's files under /_content/Sellerix.JqGrid.Rcl and this app's wwwroot.
app.MapStaticAssets();
app.MapDefaultControllerRoute();

app.Run();
