// Stand-in for the back-office server: see the README. Filled by its own work item.
var app = Microsoft.AspNetCore.Builder.WebApplication.CreateBuilder(args).Build();
app.Run();
