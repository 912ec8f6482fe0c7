/*
 * Hosts the controllers; both services are singletons, so every request shares one InstanceContext
 * and its problem dictionary.
 */
using Backend;
using Backend.Services;

var builder = WebApplication.CreateBuilder(args);
builder.Services.AddControllers();
builder.Services.AddSingleton<InstanceContext>();
builder.Services.AddSingleton<IHealthService, HealthService>();

var app = builder.Build();
app.MapControllers();
app.Run();
