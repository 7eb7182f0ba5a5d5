' Do not edit this script - it is created programmatically and any changes you make will be overwritten the next time you publish a schedule.
