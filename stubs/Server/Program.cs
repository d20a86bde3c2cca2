// Stand-in for the back-office server the app reaches over HTTP (see ServerApp).
// Start: dotnet run --project stubs/Server -- --urls http://127.0.0.1:5080 [--data DIR]
GalnoLor.Server.ServerApp.Build(args).Run();
