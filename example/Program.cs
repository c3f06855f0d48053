/*
 * Prints the flight plan rows for the date in args[0] and the station in args[1], tab-separated,
 * then each plan error's flight number and time.
 */
#:project ../src/BLL/FlightBLL.csproj
using System;
using System.Data;

DateTime date = DateTime.Parse(args[0]);
FlightBLL.FlightBLL flights = new FlightBLL.FlightBLL();
foreach (DataRow row in flights.FlightPlan(date, args[1], false, 0, "", 0, 1).Rows)
    Console.WriteLine(string.Join("\t", row.ItemArray));
Console.WriteLine("Errors:");
foreach (DataRow row in flights.GetFlightPlanError(date, args[1]).Rows)
    Console.WriteLine(row["FlightNo"] + "\t" + row["ScheduledTime"]);
