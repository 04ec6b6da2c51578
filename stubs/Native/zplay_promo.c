/* Stands in for the promo plugin's iOS native library (DllImport "__Internal"): each function prints its name and arguments. */
#include <stdio.h>
#include <stdbool.h>

void _initWithAppkey(const char *appkey, const char *appsecret, const char *chanelID, bool flag)
{
    printf("native _initWithAppkey(%s, %s, %s, %s)\n", appkey, appsecret, chanelID, flag ? "true" : "false");
    fflush(stdout);
}

void _showPushPlatWithShowType(void) { printf("native _showPushPlatWithShowType()\n"); fflush(stdout); }
void _getAward(void) { printf("native _getAward()\n"); fflush(stdout); }
void _getTaskList(void) { printf("native _getTaskList()\n"); fflush(stdout); }

void _commitTaskWithEventID(const char *eventID)
{
    printf("native _commitTaskWithEventID(%s)\n", eventID);
    fflush(stdout);
}
